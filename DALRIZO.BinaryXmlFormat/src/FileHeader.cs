/*
 * Reads and writes the header of four offset and length pairs, which BinaryFile reads first when
 * parsing and fills before writing.
 */
using System.IO;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// The UInt32 offset and UInt32 length of each section, in file order: XML definition, lookup
	/// table, configuration, data records.
	/// </summary>
	internal class FileHeader : FileComponent
	{
		public const int SectionCount = 4;
		/// <summary>
		/// Eight bytes per section, a UInt32 offset and a UInt32 length, so 32 bytes in all.
		/// </summary>
		public const int Length = SectionCount * 8;

		public UInt32Field[] Offsets { get; private set; }
		public UInt32Field[] Lengths { get; private set; }

		public FileHeader()
		{
			Offsets = new UInt32Field[SectionCount];
			Lengths = new UInt32Field[SectionCount];
			for (int i = 0; i < SectionCount; i++)
			{
				Offsets[i] = new UInt32Field();
				Lengths[i] = new UInt32Field();
			}
		}

		public void Parse(byte[] buffer, int offset, ParseLog log)
		{
			ReportParseProgress(log, "Parsing Header", offset);
			AddParseAtOffsetLogEntry(log, "Header", offset);
			for (int i = 0; i < SectionCount; i++)
			{
				// Section i's offset is at offset + i * 8 and its length 4 bytes later; section 1
				// takes bytes 8 to 15.
				Offsets[i].Parse(buffer, offset + i * 8, log);
				Lengths[i].Parse(buffer, offset + i * 8 + 4, log);
				// The sum is taken as long so that an offset and length near the UInt32 limit
				// cannot wrap around and pass the check.
				if (Offsets[i].Value + (long) Lengths[i].Value > buffer.Length)
					throw new InvalidDataException(string.Format("Section {0} (offset {1}, length {2}) runs past the end of the file ({3} bytes).", i, Offsets[i].Value, Lengths[i].Value, buffer.Length));
			}
			AddParseInformation(log, "Header parse completed.");
		}

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				for (int i = 0; i < SectionCount; i++)
				{
					// Offset before length, in the same interleaved order Parse reads.
					WriteToStream(Offsets[i]);
					WriteToStream(Lengths[i]);
				}
				return OutputStream.ToArray();
			}
		}
	}
}
