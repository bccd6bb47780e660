/*
 * Maps object graphs to and from data records by walking public properties recursively. Each node
 * is matched to an XmlLookupTable entry by name, parent node id, sequence index and attribute
 * flag. Writing collects one ParameterValue per non-null mapped value into a DataRecord. Reading
 * needs SetReadTarget first, which binds node ids to the target's properties and snapshots its
 * current values as defaults. Each read restores those defaults, applies the record and clears
 * specified flags for absent nodes. Parse either stores every record or, when streaming, keeps the
 * buffer so ReadNextDataRecord decodes one record per call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DALRIZO.BinaryXmlFormat
{
	internal class DataRecordsSection : FileComponent
	{
		private readonly List<DataRecord> m_Records;
		private readonly XmlLookupTable m_LookupTable;
		/// <summary>
		/// Maps each lookup node id to the property that receives its value. GenerateReferanceTable
		/// fills it, and the read methods consult it.
		/// </summary>
		private readonly Dictionary<ushort, PropertyData> m_ReadTargetReferenceTable;
		private bool m_ReadTargetSet;
		/// <summary>
		/// Holds the values the read target had when SetReadTarget ran. They are reapplied before
		/// every read, so nodes a record lacks fall back to them.
		/// </summary>
		private DataRecord m_DefaultValueRecord;
		// Used for streaming parse
		private int m_Limit;
		/// <summary>
		/// Advances by each record's parsed length until it reaches m_Limit. Both stay 0 until
		/// streaming starts, so ReadNextDataRecord then returns false.
		/// </summary>
		private int m_Offset;
		private byte[] m_Buffer;
		private ParseLog m_Log;
		private int m_StreamedRecordCount;

		public int RecordCount { get { return m_Records.Count; } }

		public DataRecordsSection(XmlLookupTable lookupTable)
		{
			m_Records = new List<DataRecord>();
			m_LookupTable = lookupTable;
			m_ReadTargetReferenceTable = new Dictionary<ushort, PropertyData>();
		}

		/// <summary>
		/// Binds from the root, whose lookup entry is found by its type name under parent 0 at
		/// index 0. Only nodes present in the target now are bound, so lists must already hold
		/// enough elements and nested objects must be non-null.
		/// </summary>
		public void SetReadTarget(Object rootNode)
		{
			m_ReadTargetReferenceTable.Clear();
			Type rootNodeType = rootNode.GetType();
			string rootNodeName = rootNodeType.Name;

			GenerateReferanceTable(rootNode, 0, 0, false, rootNodeName, null);
			m_DefaultValueRecord = CreateDataRecord(rootNode);
			m_ReadTargetSet = true;
		}

		public void ReadDataRecord(int index)
		{
			if (!m_ReadTargetSet) throw new InvalidOperationException("No read target has been set. SetReadTarget(object rootNode) must be called prior to ReadDataRecord(int index).");
			if (index < 0 || index >= m_Records.Count) throw new ArgumentException(@"The data record index is out of range.", "index");
			// Resetting to defaults first stops values from the previous read leaking into this
			// one.
			PopulateReadTarget(m_DefaultValueRecord);
			DataRecord record = m_Records[index];
			PopulateReadTarget(record);
			// This must run last, because the default pass set specified flags that may need
			// clearing.
			DeleteDefaultValues(record);
		}

		/// <returns>This function returns false once there are no more records to read.</returns>
		public bool ReadNextDataRecord()
		{
			if (!m_ReadTargetSet) throw new InvalidOperationException("No read target has been set. SetReadTarget(object rootNode) must be called prior to ReadDataRecord(int index).");
			if (m_Offset >= m_Limit)
			{
				AddParseInformation(m_Log, "Data Records parse completed, found " + m_StreamedRecordCount + " records.");
				return false;
			}
			ReportParseProgress(m_Log, "Parsing Data Records", m_Offset);
			PopulateReadTarget(m_DefaultValueRecord);
			var record = new DataRecord();
			try
			{
				// DataRecord.Parse returns the bytes it consumed, which moves the cursor to the
				// next record. On failure the offset stays put and the error is logged and
				// rethrown, with the target already reset to defaults.
				m_Offset += record.Parse(m_Buffer, m_Offset, m_LookupTable, m_Log);
				++m_StreamedRecordCount;
			}
			catch (Exception e)
			{
				AddParseError(
					m_Log,
					"Parse failed: " + e.Message);
				throw;
			}
			PopulateReadTarget(record);
			DeleteDefaultValues(record);
			return true;
		}

		/// <summary>
		/// Encodes the record without storing it, unlike WriteRecord, whose records Serialize
		/// writes out.
		/// </summary>
		public byte[] CreateSerializedDataRecord(Object rootNode)
		{
			DataRecord record = CreateDataRecord(rootNode);
			return record.Serialize();
		}

		public void WriteRecord(object rootNode)
		{
			DataRecord dataRecord = CreateDataRecord(rootNode);
			m_Records.Add(dataRecord);
		}

		public List<string> GetRecordSummaries(int startIndex, int count)
		{
			// The range must lie within the stored records: startIndex 2 with count 3 needs at
			// least 5.
			if (startIndex < 0 || count < 0 || (startIndex + count) > m_Records.Count)
				throw new InvalidOperationException("Invalid range.");
			var summaries = new List<string>();
			for (int i = startIndex; i < startIndex + count; i++)
				summaries.Add(m_Records[i].GetRecordSummary());
			return summaries;
		}

		/// <summary>
		/// Stored records are always cleared. In streaming mode none are kept, so RecordCount stays
		/// 0 and ReadDataRecord rejects every index.
		/// </summary>
		public void Parse(byte[] buffer, int offset, int count, ParseLog log, bool streamRecords)
		{
			AddParseAtOffsetLogEntry(log, "Data Records", offset);
			m_Records.Clear();
			if (streamRecords)
			{
				InitializeRecordStreamParseing(buffer, offset, count, log);
			}
			else
			{
				int limit = offset + count;
				// Records are parsed back to back using their own lengths. For example, offset 100
				// and count 50 stop at 150.
				while (offset < limit)
				{
					ReportParseProgress(log, "Parsing Data Records", offset);
					var record = new DataRecord();
					offset += record.Parse(buffer, offset, m_LookupTable, log);
					m_Records.Add(record);
				}
				AddParseInformation(log, "Data Records parse completed, found " + m_Records.Count + " records.");
			}
		}

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				// Records are concatenated with no count or separator, and Parse splits them again
				// by each record's own length.
				foreach (DataRecord record in m_Records)
				{
					byte[] serializedData = record.Serialize();
					OutputStream.Write(serializedData, 0, serializedData.Length);
				}
				return OutputStream.ToArray();
			}
		}

		private void InitializeRecordStreamParseing(byte[] buffer, int offset, int count, ParseLog log)
		{
			m_StreamedRecordCount = 0;
			m_Buffer = buffer;
			m_Offset = offset;
			m_Limit = offset + count;
			m_Log = log;
			AddParseInformation(m_Log, "Data Records streaming initialized");
		}

		private void PopulateReadTarget(DataRecord record)
		{
			foreach (ParameterValue value in record.Values)
			{
				ushort key = value.LookupTableIndex.Value;
				if (!m_ReadTargetReferenceTable.ContainsKey(key)) continue;

				PropertyData propertyData = m_ReadTargetReferenceTable[key];
				// A list-bound node writes into the existing list at its sequence index from the
				// lookup entry, so that element must already exist.
				if (propertyData.ImplementsIList)
				{
					XmlLookupTableRecord lookupRecord = m_LookupTable.Find(key);
					var list = propertyData.Property.GetValue(propertyData.ParentNode, null) as IList;
					if (list != null)
						list[(int) lookupRecord.SequenceIndex.Value] = value.Value.GetAsObject(propertyData.SchemaType);
				}
				else
				{
					// Read-only properties are skipped. Writing a value also sets its specified
					// flag so the value counts as present.
					if (propertyData.Property.CanWrite)
					{
						propertyData.Property.SetValue(propertyData.ParentNode, value.Value.GetAsObject(propertyData.SchemaType), null);
						if (propertyData.ValueTypeSpecifiedFlagProperty != null)
							propertyData.ValueTypeSpecifiedFlagProperty.SetValue(propertyData.ParentNode, true, null);
					}
				}
			}
		}

		private void DeleteDefaultValues(DataRecord record)
		{
			// For bound nodes with no value in this record whose lookup entry asks for default
			// deletion, the specified flag is cleared.
			foreach (var node in m_ReadTargetReferenceTable)
			{
				if (record.Values.Any(x => x.LookupTableIndex.Value == node.Key))
					continue; // This node wasn't a default value

				XmlLookupTableRecord lookupRecord = m_LookupTable.Find(node.Key);
				if (!lookupRecord.DeleteDefaultValue.Value)
					continue;

				PropertyData propertyData = node.Value;
				if (propertyData.ValueTypeSpecifiedFlagProperty != null)
					propertyData.ValueTypeSpecifiedFlagProperty.SetValue(propertyData.ParentNode, false, null);
			}
		}

		private DataRecord CreateDataRecord(Object rootNode)
		{
			Type rootNodeType = rootNode.GetType();
			string rootNodeName = rootNodeType.Name;
			var values = new List<ParameterValue>();
			PopulateValueList(rootNode, values, 0, 0, false, rootNodeName);
			return new DataRecord(values);
		}

		/// <summary>
		/// Nodes with no lookup entry end the walk, so unmapped parts of the graph are not written.
		/// Value and string nodes, such as list elements, become one value under their own node id.
		/// </summary>
		private void PopulateValueList(Object node, List<ParameterValue> values, ushort parentNodeId, ushort index, bool isAttribute, String nodeName)
		{
			XmlLookupTableRecord lookupRecord = m_LookupTable.Find(nodeName, parentNodeId, index, isAttribute);
			if (lookupRecord == null) return;
			ushort nodeId = lookupRecord.NodeId.Value;
			Type actualType = node.GetType();
			if (InternalTools.IsValueOrStringType(actualType))
			{
				AddValueToValueList(values, lookupRecord, node);
				return;
			}
			var properties = new List<PropertyInfo>(actualType.GetProperties());
			IList<PropertyData> propertyDataList = properties.Select(property => new PropertyData(node, property, properties)).ToList();

			// Inline XmlText Data
			if (lookupRecord.DataType.Value != EDataType.None)
			{
				var xmlTextPropertyData = propertyDataList.FirstOrDefault(val => val.IsMarkedXmlText && !val.ImplementsIList);
				Object value = xmlTextPropertyData.Property.GetValue(node, null);
				if (value != null) AddValueToValueList(values, lookupRecord, value);
			}

			foreach (PropertyData propertyData in propertyDataList)
			{
				if (!propertyData.ShouldPropertyBeSerialized())
					continue;

				// Array-item properties are looked up under the array's own node, found by
				// property name beneath the current node. If that is node 9 beneath node 5,
				// elements use parent 9. The parentNodeId parameter is reset for each property.
				if (propertyData.IsMarkedArrayItem)
				{
					XmlLookupTableRecord arrayRecord = m_LookupTable.Find(propertyData.Property.Name, nodeId, 0, false);
					if (arrayRecord == null)
					{
						// This assumption assumes that there are no arrays of arrays
						continue;
					}
					parentNodeId = arrayRecord.NodeId.Value;
				}
				else
				{
					parentNodeId = nodeId;
				}

				// Scalars and internal arrays become one value at index 0. Null values are skipped
				// and so are absent from the record.
				if (propertyData.IsValueOrStringType || propertyData.IsInternalArray)
				{
					XmlLookupTableRecord propertyRecord = m_LookupTable.Find(propertyData.Name, parentNodeId, 0, propertyData.IsMarkedXmlAttribute);
					if (propertyRecord != null)
					{
						Object value = propertyData.Property.GetValue(node, null);
						if (value == null)
						{
							// This assumption assumes that we won't write out default values
							continue;
						}
						AddValueToValueList(values, propertyRecord, value);
					}
				}
				else
				{
					Object propertyValue = propertyData.Property.GetValue(node, null);
					if (propertyValue == null)
					{
						// This assumption assumes that we won't write out default values
						continue;
					}
					// Element i recurses with index i, mapping it to that sequence index's lookup
					// entry.
					if (propertyData.ImplementsIList)
					{
						var list = propertyValue as IList;
						if (list != null)
							for (ushort i = 0; i < list.Count; i++)
								PopulateValueList(list[i], values, parentNodeId, i, propertyData.IsMarkedXmlAttribute, propertyData.Name);
					}
					else
					{
						PopulateValueList(propertyValue, values, parentNodeId, 0, propertyData.IsMarkedXmlAttribute, propertyData.Name);
					}
				}
			}
		}

		private static void AddValueToValueList(List<ParameterValue> values, XmlLookupTableRecord lookupRecord, Object node)
		{
			// The field type comes from the lookup entry's data type and value-array flag, not
			// from the object's runtime type.
			var value = new ParameterValue
			{
				LookupTableIndex = lookupRecord.NodeId,
				Value = ValueFieldFactory.GetField(lookupRecord.DataType.Value, lookupRecord.IsValueArray.Value, node)
			};
			values.Add(value);
		}

		/// <summary>
		/// Walks the target like PopulateValueList, but records which property receives each node
		/// id. nodePropertyData is the property holding this node, so value elements of a list bind
		/// to the list property itself. Dictionary.Add throws if a node id is bound twice.
		/// </summary>
		private void GenerateReferanceTable(Object node, ushort parentNodeId, ushort index, bool isAttribute, String nodeName, PropertyData nodePropertyData)
		{
			XmlLookupTableRecord lookupRecord = m_LookupTable.Find(nodeName, parentNodeId, index, isAttribute);
			if (lookupRecord == null) return;
			ushort nodeId = lookupRecord.NodeId.Value;
			Type actualType = node.GetType();
			if (InternalTools.IsValueOrStringType(actualType))
			{
				m_ReadTargetReferenceTable.Add(nodeId, nodePropertyData);
				return;
			}
			var properties = new List<PropertyInfo>(actualType.GetProperties());
			IList<PropertyData> propertyDataList = properties.Select(property => new PropertyData(node, property, properties)).ToList();

			// Inline XmlText Data
			if (lookupRecord.DataType.Value != EDataType.None)
			{
				var xmlTextPropertyData = propertyDataList.FirstOrDefault(val => val.IsMarkedXmlText && !val.ImplementsIList);
				Object value = xmlTextPropertyData.Property.GetValue(node, null);
				if (value != null) m_ReadTargetReferenceTable.Add(nodeId, xmlTextPropertyData);
			}

			foreach (PropertyData propertyData in propertyDataList)
			{
				if (!propertyData.ShouldPropertyBeSerialized())
					continue;

				if (propertyData.IsMarkedArrayItem)
				{
					XmlLookupTableRecord arrayRecord = m_LookupTable.Find(propertyData.Property.Name, nodeId, 0, false);
					if (arrayRecord == null)
					{
						// This assumption assumes that there are no arrays of arrays
						continue;
					}
					parentNodeId = arrayRecord.NodeId.Value;
				}
				else
				{
					parentNodeId = nodeId;
				}

				// Properties are classed by actual type alone. Scalars are bound whether or not
				// they currently hold a value.
				if (InternalTools.IsValueOrStringType(propertyData.ActualType))
				{
					XmlLookupTableRecord propertyRecord = m_LookupTable.Find(propertyData.Name, parentNodeId, 0, propertyData.IsMarkedXmlAttribute);
					if (propertyRecord != null)
					{
						m_ReadTargetReferenceTable.Add(propertyRecord.NodeId.Value, propertyData);
					}
				}
				else
				{
					// A null nested object or list leaves its whole subtree unbound, so its values
					// are ignored on read.
					Object propertyValue = propertyData.Property.GetValue(node, null);
					if (propertyValue == null)
					{
						// This assumption assumes that we won't write out default values
						continue;
					}
					if (propertyData.ImplementsIList)
					{
						var list = propertyValue as IList;
						if (list != null)
							for (ushort i = 0; i < list.Count; i++)
								GenerateReferanceTable(list[i], parentNodeId, i, propertyData.IsMarkedXmlAttribute, propertyData.Name, propertyData);
					}
					else
					{
						GenerateReferanceTable(propertyValue, parentNodeId, 0, propertyData.IsMarkedXmlAttribute, propertyData.Name, propertyData);
					}
				}
			}
		}
	}
}
