/*
 * Holds the XML definition text as a terminated string followed by a CRC16 of its bytes. Parse
 * verifies the CRC before reading the string, and Serialize appends a newly computed CRC.
 */
using System.IO;


namespace DALRIZO.BinaryXmlFormat
{
	internal class XmlDefinitionSection : FileComponent
	{
		public TerminatedStringField XmlDefinition { get; private set; }
		public Crc16Field Crc { get; private set; }

		public XmlDefinitionSection()
		{
			XmlDefinition = new TerminatedStringField();
			Crc = new Crc16Field();
		}

		

		public void Parse(byte[] buffer, int offset, int count, ParseLog log)
		{
			ReportParseProgress(log, "Parsing XML Definition", offset);
			AddParseAtOffsetLogEntry(log, "XML Definition", offset);
			// count includes the CRC, so the checked span is count minus Crc16Field.Length bytes
			// from offset.
			int crcOffset = offset + count - Crc16Field.Length;
			AddParseAtOffsetLogEntry(log, "CRC", crcOffset);
			Crc.Parse(buffer, crcOffset, log);
			AddParseInformation(log, "Verifiying XML Definition CRC.");
			Crc.VerifyCrc(buffer, offset, count - Crc16Field.Length);
			XmlDefinition.Parse(buffer, offset, log);
			AddParseInformation(log, "XML Definition parse completed.");
		}

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				WriteToStream(XmlDefinition);
				// The CRC is computed over the string bytes alone and then appended after them.
				Crc.CalculateCrc(OutputStream.ToArray());
				WriteToStream(Crc);
				return OutputStream.ToArray();
			}
		}
	}
}
