using System;
using System.IO;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// A binary XML file: an RTOutSchema Device template in XML, and data records that hold only the
	/// values of the template's nodes, in binary.
	/// 
	/// Layout (integers little-endian, strings UTF-8 ended by a zero byte):
	///   Header: for each section below, in this order, its UInt32 offset and UInt32 length (32 bytes).
	///   XML definition: the Device template as a string, then the CRC-16 (CCITT, init 0xFFFF) of the
	///     string bytes including the zero.
	///   Lookup table: one record per template node, back to back: UInt16 NodeId (from 1), UInt16
	///     ParentNodeId (0 for the root), UInt16 SequenceIndex (index in its list), Boolean IsAttribute,
	///     UInt16 DataType (EDataType code, None for a node without a value), Boolean IsValueArray,
	///     Boolean DeleteDefaultValue, string Name (XML name; list wrappers take the property name).
	///   Configuration: like the XML definition; the template's RTConfigSchema Config, or empty.
	///   Data records, back to back: UInt16 value count, then per value its UInt16 NodeId and the value
	///     in the node's data type: Byte/Boolean 1 byte, Int16/UInt16/Char 2, Int32/UInt32/Float 4,
	///     Int64/UInt64/Double 8, DateTime 8 (DateTime.ToBinary), String a string, FloatArray a UInt16
	///     count and the Floats.
	/// A Boolean is one byte, 0 or 1. A record holds every value that its Device serializes to XML;
	/// on reading, the template's values are the defaults for those a record leaves out.
	/// </summary>
	public class BinaryFile
	{
		private const int XmlDefinitionIndex = 0;
		private const int LookupTableIndex = 1;
		private const int ConfigurationIndex = 2;
		private const int DataRecordsIndex = 3;

		private readonly FileHeader m_Header;
		private readonly XmlDefinitionSection m_XmlDefinition;
		private readonly XmlLookupTable m_LookupTable;
		private readonly ConfigurationSection m_Configuration;
		private readonly DataRecordsSection m_DataRecords;
		private ParseLog m_Log;
		private int m_Length;

		public event EventHandler<ParseProgressChangedEventArgs> ParseProgressChanged;

		public BinaryFile()
		{
			m_Header = new FileHeader();
			m_XmlDefinition = new XmlDefinitionSection();
			m_LookupTable = new XmlLookupTable();
			m_Configuration = new ConfigurationSection();
			m_DataRecords = new DataRecordsSection(m_LookupTable);
		}

		/// <summary>
		/// The RTOutSchema Device XML that the records are read into.
		/// </summary>
		public string XmlTemplate { get { return m_XmlDefinition.XmlDefinition.Value; } }

		/// <summary>
		/// Parses all but the data records, which ParseNextDataRecord then reads one at a time.
		/// The file must not change until then. Throws on damaged data.
		/// </summary>
		public void ParseHeaderAndDefinitions(byte[] wholeFile)
		{
			m_Length = wholeFile.Length;
			m_Log = new ParseLog(m_Length, OnParseProgressChanged);
			try
			{
				m_Header.Parse(wholeFile, 0, m_Log);
				m_XmlDefinition.Parse(wholeFile, SectionOffset(XmlDefinitionIndex), SectionLength(XmlDefinitionIndex), m_Log);
				m_LookupTable.Parse(wholeFile, SectionOffset(LookupTableIndex), SectionLength(LookupTableIndex), m_Log);
				m_Configuration.Parse(wholeFile, SectionOffset(ConfigurationIndex), SectionLength(ConfigurationIndex), m_Log);
				m_DataRecords.Parse(wholeFile, SectionOffset(DataRecordsIndex), SectionLength(DataRecordsIndex), m_Log, true);
			}
			catch (Exception e)
			{
				m_Log.Add(EParseLogEntry.Error, "Parse failed: " + e.Message);
				throw;
			}
		}

		/// <summary>
		/// Sets the object (a Device deserialized from XmlTemplate) that each record is read into.
		/// </summary>
		public void SetReadTarget(object rootNode)
		{
			m_DataRecords.SetReadTarget(rootNode);
		}

		/// <returns>False once there are no more records.</returns>
		public bool ParseNextDataRecord()
		{
			if (m_DataRecords.ReadNextDataRecord()) return true;
			if (m_Log != null) m_Log.ReportProgress("Data Records parse completed", m_Length);
			return false;
		}

		/// <summary>
		/// Starts the file (a new BinaryFile) with the template: its XML, its configuration and its nodes. Values
		/// that are null or not specified in the template cannot be carried by the records.
		/// </summary>
		public void SetWriteTemplate(Device template)
		{
			m_XmlDefinition.XmlDefinition.Value = template.Serialize();
			m_Configuration.Configuration.Value = template.Config != null ? template.Config.Serialize() : string.Empty;
			// The nodes come from the template as the reader will see it, deserialized from the XML.
			m_LookupTable.Build(Device.Deserialize(XmlTemplate));
		}

		/// <summary>
		/// Adds a record with the values of the device, which must have the template's structure.
		/// </summary>
		public void WriteDataRecord(Device record)
		{
			m_DataRecords.WriteRecord(record);
		}

		/// <returns>The whole file.</returns>
		public byte[] Serialize()
		{
			var sections = new byte[FileHeader.SectionCount][];
			sections[XmlDefinitionIndex] = m_XmlDefinition.Serialize();
			sections[LookupTableIndex] = m_LookupTable.Serialize();
			sections[ConfigurationIndex] = m_Configuration.Serialize();
			sections[DataRecordsIndex] = m_DataRecords.Serialize();
			uint offset = FileHeader.Length;
			for (int i = 0; i < sections.Length; i++)
			{
				m_Header.Offsets[i].Value = offset;
				m_Header.Lengths[i].Value = (uint) sections[i].Length;
				offset += (uint) sections[i].Length;
			}
			using (var stream = new MemoryStream())
			{
				stream.Write(m_Header.Serialize(), 0, FileHeader.Length);
				foreach (byte[] section in sections)
					stream.Write(section, 0, section.Length);
				return stream.ToArray();
			}
		}

		private int SectionOffset(int index)
		{
			return (int) m_Header.Offsets[index].Value;
		}

		private int SectionLength(int index)
		{
			return (int) m_Header.Lengths[index].Value;
		}

		private void OnParseProgressChanged(int percentage, string message)
		{
			var handler = ParseProgressChanged;
			if (handler != null) handler(this, new ParseProgressChangedEventArgs(percentage, message));
		}
	}
}
