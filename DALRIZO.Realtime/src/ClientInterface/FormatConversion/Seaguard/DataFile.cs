/*
 * Holds the records of a binary data file: a 32-bit storage version followed by records up to the
 * end of the file. Records come either from reading a file or from realtime Device data added one
 * at a time. The list can be written back to disk or converted to Device objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
	public class DataFile
	{
		public int StorageVersion { get; private set; }

		public List<DataRecord> Records { get; private set; }

		public DateTime StartTimestamp { get; private set; }

		public int NumberOfRecords { get { return Records.Count; } }

		internal int CurrentWritePosition { get; private set; }

		internal DataFile()
		{
			StorageVersion = 2;
			Records = new List<DataRecord>();
			StartTimestamp = DateTime.MinValue;
			// Starts past the 4-byte version header that Write puts first; AddRecord advances it
			// by each record's length.
			CurrentWritePosition = 4;
		}

		internal void ReadFromFile(string path, DdNodesFile ddNodesFile)
		{
			using (var reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read), System.Text.Encoding.Unicode))
			{
				var length = reader.BaseStream.Length;
				
				StorageVersion = reader.ReadInt32();

				while (reader.BaseStream.Position < length)
				{
					var record = new DataRecord();
					record.Read(reader, ddNodesFile);
					Records.Add(record);
				}
			}

			if (Records.Count > 0)
			{
				// An empty file leaves StartTimestamp at DateTime.MinValue.
				StartTimestamp = Records[0].Timestamp;
			}
		}

		internal void Write(string path)
		{
			using (var writer = new BinaryWriter(File.Open(path, FileMode.Create, FileAccess.Write), System.Text.Encoding.Unicode))
			{
				writer.Write(StorageVersion);
				// Status bytes are written only for storage version 2 or higher.
				var writeStatus = StorageVersion >= 2;
				foreach (var record in Records)
				{
					record.Write(writer, writeStatus);
				}
			}
		}

		internal void AddRecord(Device device, DdNodesFile ddNodesFile)
		{
			var dataRecord = new DataRecord();
			CurrentWritePosition += dataRecord.CreateFromRealTimeXml(device.Data[0], ddNodesFile);
			Records.Add(dataRecord);
			// Only the first added record sets the start time, because after that it is no longer
			// MinValue.
			if (StartTimestamp == DateTime.MinValue)
			{
				StartTimestamp = device.Data[0].Time;
			}
		}

		internal List<Device> ConvertToRealTimeFormat(Device template)
		{
			return ConvertToRealTimeFormat(template, 0, Records.Count);
		}

		internal List<Device> ConvertToRealTimeFormat(Device template, int recordStartIndex, int recordCount)
		{
			var result = new List<Device>();
			// The template is serialized once, and each record builds its Device from that same
			// text. RecordNumber is 1-based.
			var serializedTemplate = template.Serialize();

			for (var i = recordStartIndex; i < recordStartIndex + recordCount; i++)
			{
				var device = Records[i].ConvertToRealTimeFormat(serializedTemplate);
				device.Data[0].RecordNumber = i + 1;
				result.Add(device);
			}

			return result;
		}
	}
}
