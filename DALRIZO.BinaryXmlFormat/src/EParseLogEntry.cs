/*
 * Levels a parse log entry can have, Debug through Error.
 */
namespace DALRIZO.BinaryXmlFormat
{
	public enum EParseLogEntry
	{
		Debug,
		Information,
		Warning,
		Error
	};
}
