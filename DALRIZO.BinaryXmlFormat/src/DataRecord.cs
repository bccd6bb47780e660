/*
 * Reads and writes one data record: a UInt16 value count, then node id and value pairs. Each
 * value's field type is chosen from its node's lookup record. Parse walks the bytes and appends to
 * Values; Serialize writes Values back through ParameterValue.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// A UInt16 value count, then the values back to back. Each value's length follows from the data
	/// type of its node in the lookup table.
	/// </summary>
	internal class DataRecord : FileComponent
	{
		public List<ParameterValue> Values { get; private set; }

		public DataRecord()
		{
			Values = new List<ParameterValue>();
		}

		public DataRecord(List<ParameterValue> values)
		{
			Values = values;
		}

		/// <returns>The number of bytes the record takes.</returns>
		public int Parse(byte[] buffer, int offset, XmlLookupTable lookupTable, ParseLog log)
		{
			var count = new UInt16Field();
			count.Parse(buffer, offset, log);
			int position = offset + count.SerializedLength;
			// Each pass reads a node id, finds its lookup record and lets the matching field parse
			// and report its own length. A count of 0 makes a 2-byte record with no values.
			for (int i = 0; i < count.Value; i++)
			{
				var nodeId = new UInt16Field();
				nodeId.Parse(buffer, position, log);
				position += nodeId.SerializedLength;
				XmlLookupTableRecord lookupRecord = lookupTable.Find(nodeId.Value);
				if (lookupRecord == null)
					throw new InvalidDataException(string.Format("Unknown node id {0} at offset {1}.", nodeId.Value, position - nodeId.SerializedLength));
				// A null value gives an empty field of the node's type for Parse to fill;
				// variable-length fields such as strings and float arrays learn their length only
				// while parsing.
				Field value = ValueFieldFactory.GetField(lookupRecord.DataType.Value, lookupRecord.IsValueArray.Value, null);
				value.Parse(buffer, position, log);
				position += value.SerializedLength;
				Values.Add(new ParameterValue { LookupTableIndex = nodeId, Value = value });
			}
			// Example: a count of 1 and one Int32 value take 2 + 2 + 4 = 8 bytes.
			return position - offset;
		}

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				// The count is cast to UInt16, so a record can state at most 65535 values.
				WriteToStream(new UInt16Field((ushort) Values.Count));
				foreach (ParameterValue value in Values)
				{
					byte[] data = value.Serialize();
					OutputStream.Write(data, 0, data.Length);
				}
				return OutputStream.ToArray();
			}
		}

		public string GetRecordSummary()
		{
			// Gives text such as "3=1.5; 7=true": each node id with its value's text.
			return string.Join("; ", Values.Select(x => x.LookupTableIndex.Value + "=" + x.Value));
		}
	}
}
