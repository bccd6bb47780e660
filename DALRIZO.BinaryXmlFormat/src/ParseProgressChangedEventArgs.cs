using System.ComponentModel;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// Progress of a parse in percent of the file; UserState holds what is being parsed.
	/// </summary>
	public class ParseProgressChangedEventArgs : ProgressChangedEventArgs
	{
		public ParseProgressChangedEventArgs(int progressPercentage, string message)
			: base(progressPercentage, message)
		{
		}
	}
}
