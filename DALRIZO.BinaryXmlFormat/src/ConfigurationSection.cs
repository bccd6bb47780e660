/*
 * Reads and writes a configuration section made of a terminated string followed by a CRC16 of its
 * bytes. The CRC is checked on parse and computed on serialize.
 */
using System.IO;

namespace DALRIZO.BinaryXmlFormat
{
	internal class ConfigurationSection : FileComponent
	{
		public TerminatedStringField Configuration { get; private set; }
		public Crc16Field Crc { get; private set; }

		public ConfigurationSection()
		{
			Configuration = new TerminatedStringField();
			Crc = new Crc16Field();
		}

		public void Parse(byte[] buffer, int offset, int count, ParseLog log)
		{
			ReportParseProgress(log, "Parsing XML Definition", offset);
			AddParseAtOffsetLogEntry(log, "XML Definition", offset);
			// The CRC sits in the section's final bytes. For example, offset 10 and count 100 give
			// crcOffset 110 minus Crc16Field.Length.
			int crcOffset = offset + count - Crc16Field.Length;
			AddParseAtOffsetLogEntry(log, "CRC", crcOffset);
			Crc.Parse(buffer, crcOffset, log);
			AddParseInformation(log, "Verifiying XML Definition CRC.");
			Crc.VerifyCrc(buffer, offset, count - Crc16Field.Length);
			Configuration.Parse(buffer, offset, log);
			AddParseInformation(log, "XML Definition parse completed.");
		}

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				WriteToStream(Configuration);
				// At this point the stream holds only the string bytes, so the CRC covers exactly
				// the span that Parse verifies.
				Crc.CalculateCrc(OutputStream.ToArray());
				WriteToStream(Crc);
				return OutputStream.ToArray();
			}
		}
	}
}
