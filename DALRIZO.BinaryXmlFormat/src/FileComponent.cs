/*
 * Gives every part of the file one way to write itself and to log a parse. Each Serialize sets
 * OutputStream to a new stream and appends fields through WriteToStream, so WriteToStream works
 * only inside that Serialize.
 */
using System.Globalization;
using System.IO;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// Base of every part of a file: serializes itself through OutputStream and writes to the parse log.
	/// </summary>
	internal abstract class FileComponent
	{
		/// <summary>
		/// Set and disposed by each Serialize through its using block.
		/// </summary>
		protected MemoryStream OutputStream { get; set; }

		public abstract byte[] Serialize();

		protected void WriteToStream(Field field)
		{
			byte[] data = field.Serialize();
			OutputStream.Write(data, 0, data.Length);
		}

		protected static void ReportParseProgress(ParseLog log, string message, int offset)
		{
			// Each log helper does nothing on a null log, so a part can be parsed without one.
			if (log != null) log.ReportProgress(message, offset);
		}

		protected static void AddParseAtOffsetLogEntry(ParseLog log, string name, int offset)
		{
			if (log != null) log.Add(EParseLogEntry.Debug, string.Format(CultureInfo.InvariantCulture, "{0} at offset {1}", name, offset));
		}

		protected static void AddParseInformation(ParseLog log, string message)
		{
			if (log != null) log.Add(EParseLogEntry.Information, message);
		}

		protected static void AddParseError(ParseLog log, string message)
		{
			if (log != null) log.Add(EParseLogEntry.Error, message);
		}
	}
}
