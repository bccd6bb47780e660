/*
 * Keeps the template's nodes in three structures: a list in serialized order, a map by node id and
 * a map by composite key. Add keeps the three in step and Clear empties all three. Parse reads
 * records back to back from a section, and Build creates records by walking an object graph
 * through reflection. Build numbers nodes 1, 2, 3 in the order AddNode is called. Both Parse and
 * Build clear first, so the table only ever holds one source, and Serialize writes the list in its
 * current order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// The nodes of the XML template, found by id or by (name, parent id, index, is attribute).
	/// The section holds the records back to back. Node ids start at 1; the root's parent is 0.
	/// </summary>
	internal class XmlLookupTable : FileComponent
	{
		/// <summary>
		/// The order in which records were parsed or added; Serialize writes this order back.
		/// </summary>
		private readonly List<XmlLookupTableRecord> m_Records = new List<XmlLookupTableRecord>();
		private readonly Dictionary<ushort, XmlLookupTableRecord> m_ById = new Dictionary<ushort, XmlLookupTableRecord>();
		/// <summary>
		/// Keys come from GetKey. A second record with the same name, parent, index and kind
		/// replaces the first here, but both stay in the list.
		/// </summary>
		private readonly Dictionary<string, XmlLookupTableRecord> m_ByKey = new Dictionary<string, XmlLookupTableRecord>();

		public XmlLookupTableRecord Find(ushort nodeId)
		{
			XmlLookupTableRecord record;
			return m_ById.TryGetValue(nodeId, out record) ? record : null;
		}

		public XmlLookupTableRecord Find(string name, ushort parentNodeId, ushort index, bool isAttribute)
		{
			XmlLookupTableRecord record;
			return m_ByKey.TryGetValue(GetKey(name, parentNodeId, index, isAttribute), out record) ? record : null;
		}

		public void Parse(byte[] buffer, int offset, int count, ParseLog log)
		{
			ReportParseProgress(log, "Parsing Lookup Table", offset);
			AddParseAtOffsetLogEntry(log, "Lookup Table", offset);
			Clear();
			int limit = offset + count;
			// Each record returns its own byte length, which moves the offset on; a zero count
			// parses nothing and leaves the table empty.
			while (offset < limit)
			{
				var record = new XmlLookupTableRecord();
				offset += record.Parse(buffer, offset, log);
				Add(record);
			}
			AddParseInformation(log, "Lookup Table parse completed, found " + m_Records.Count + " nodes.");
		}

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				foreach (XmlLookupTableRecord record in m_Records)
				{
					byte[] data = record.Serialize();
					OutputStream.Write(data, 0, data.Length);
				}
				return OutputStream.ToArray();
			}
		}

		/// <summary>
		/// Fills the table with the nodes of an object graph, walked the way DataRecordsSection walks
		/// it, so that every value it writes or reads has a node.
		/// </summary>
		public void Build(Object rootNode)
		{
			// Clearing restarts the ids at 1, because AddNode derives each id from the record
			// count.
			Clear();
			// The root node gets parent 0 and index 0 and is named after its runtime type.
			BuildNode(rootNode, 0, 0, false, rootNode.GetType().Name);
		}

		private void BuildNode(Object node, ushort parentNodeId, ushort index, bool isAttribute, String nodeName)
		{
			Type actualType = node.GetType();
			// Value and string objects become leaf nodes that carry their data type code and have
			// no children.
			if (InternalTools.IsValueOrStringType(actualType))
			{
				AddNode(nodeName, parentNodeId, index, isAttribute, ValueFieldFactory.GetDataType(actualType), false);
				return;
			}
			var properties = new List<PropertyInfo>(actualType.GetProperties());
			IList<PropertyData> propertyDataList = properties.Select(property => new PropertyData(node, property, properties)).ToList();

			// A node with an XmlText property carries that value itself.
			var xmlTextPropertyData = propertyDataList.FirstOrDefault(val => val.IsMarkedXmlText && !val.ImplementsIList);
			// A container gets None unless it has an XmlText property, in which case the node's
			// code is the type of that property.
			EDataType dataType = xmlTextPropertyData != null ? ValueFieldFactory.GetDataType(xmlTextPropertyData.ActualType) : EDataType.None;
			// The container is added before its children, so it gets a lower id and the children
			// can use it as their parent.
			ushort nodeId = AddNode(nodeName, parentNodeId, index, isAttribute, dataType, false).NodeId.Value;

			foreach (PropertyData propertyData in propertyDataList)
			{
				// The XmlText property gets no node of its own, because its value belongs to the
				// container.
				if (!propertyData.ShouldPropertyBeSerialized() || propertyData.IsMarkedXmlText)
					continue;
				Object value = propertyData.Property.GetValue(node, null);
				if (InternalTools.IsValueOrStringType(propertyData.ActualType))
				{
					// Value properties get a node whatever they currently hold, so a null string
					// still has a node. DeleteDefaultValue is set only when the property has a
					// Specified flag.
					AddNode(propertyData.Name, GetParentNodeId(propertyData, nodeId), 0, propertyData.IsMarkedXmlAttribute, ValueFieldFactory.GetDataType(propertyData.ActualType), propertyData.ValueTypeSpecifiedFlagProperty != null);
				}
				else if (value != null)
				{
					ushort parentId = GetParentNodeId(propertyData, nodeId);
					var list = value as IList;
					// Each list item gets its own subtree under the same parent and name, told
					// apart by index: three items give indices 0, 1 and 2.
					if (propertyData.ImplementsIList && list != null)
					{
						for (ushort i = 0; i < list.Count; i++)
							BuildNode(list[i], parentId, i, propertyData.IsMarkedXmlAttribute, propertyData.Name);
					}
					else
					{
						BuildNode(value, parentId, 0, propertyData.IsMarkedXmlAttribute, propertyData.Name);
					}
				}
			}
		}

		/// <summary>
		/// Array item properties hang under a wrapper node named after the property.
		/// </summary>
		private ushort GetParentNodeId(PropertyData propertyData, ushort nodeId)
		{
			if (!propertyData.IsMarkedArrayItem) return nodeId;
			// The wrapper is looked up first so that one already under this node is reused and not
			// added again.
			XmlLookupTableRecord wrapper = Find(propertyData.Property.Name, nodeId, 0, false)
				?? AddNode(propertyData.Property.Name, nodeId, 0, false, EDataType.None, false);
			return wrapper.NodeId.Value;
		}

		private XmlLookupTableRecord AddNode(string name, ushort parentNodeId, ushort index, bool isAttribute, EDataType dataType, bool deleteDefaultValue)
		{
			// Ids are Count + 1, so 65535 records is the most the table can hold; one more call
			// throws instead of wrapping the id to 0.
			if (m_Records.Count >= ushort.MaxValue)
				throw new InvalidOperationException("The template has more nodes than node ids.");
			var record = new XmlLookupTableRecord();
			record.NodeId.Value = (ushort) (m_Records.Count + 1);
			record.ParentNodeId.Value = parentNodeId;
			record.SequenceIndex.Value = index;
			record.IsAttribute.Value = isAttribute;
			record.DataType.Value = dataType;
			// Set from the code, so every record built here passes the array check in GetField.
			record.IsValueArray.Value = dataType == EDataType.FloatArray;
			record.DeleteDefaultValue.Value = deleteDefaultValue;
			record.Name.Value = name;
			Add(record);
			return record;
		}

		private void Add(XmlLookupTableRecord record)
		{
			m_Records.Add(record);
			m_ById[record.NodeId.Value] = record;
			m_ByKey[GetKey(record.Name.Value, record.ParentNodeId.Value, record.SequenceIndex.Value, record.IsAttribute.Value)] = record;
		}

		private void Clear()
		{
			m_Records.Clear();
			m_ById.Clear();
			m_ByKey.Clear();
		}

		private static string GetKey(string name, ushort parentNodeId, ushort index, bool isAttribute)
		{
			// For example, name "Depth", parent 3, index 0 and an element give "Depth|3|0|e".
			return name + "|" + parentNodeId + "|" + index + "|" + (isAttribute ? "a" : "e");
		}
	}
}
