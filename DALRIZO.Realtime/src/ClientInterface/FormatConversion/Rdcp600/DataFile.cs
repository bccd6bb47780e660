/*
 * Reads a chain of binary data blocks spread over one or more files and turns each block into a
 * realtime Device record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
	public class DataFile
	{
		public IList<DataBlock> DataBlocks { get; private set; }

		public DataFile()
		{
			DataBlocks = new List<DataBlock>();
		}

		/// <summary>
		/// Each block names the file and byte offset of the next one. The inner loop keeps reading
		/// while that name matches the open file. A new name closes the reader, and the outer loop
		/// reopens at the saved offset in the new file. Reading stops once the offset equals the
		/// file length. The folder is joined to the name by plain concatenation, so it must end
		/// with a separator.
		/// </summary>
		internal void Read(string folder, string firstDataFileName, DateTimeKind timeFormat, EDecimalFormat decimalFormat)
		{
			var currentFileName = firstDataFileName;
			uint nexRecordPointer = 0;
			while (true)
			{
				var currentOpenFileName = currentFileName;
				using (var reader = new BinaryReader(File.Open(folder + currentOpenFileName, FileMode.Open, FileAccess.Read), System.Text.Encoding.Unicode))
				{
					while (currentOpenFileName == currentFileName)
					{
						reader.BaseStream.Position = nexRecordPointer;
						if (reader.BaseStream.Position == reader.BaseStream.Length)
						{
							return;
						}
						var dataBlock = new DataBlock();
						dataBlock.Read(reader, timeFormat, decimalFormat);
						DataBlocks.Add(dataBlock);
						currentFileName = dataBlock.NextRecordFileName;
						nexRecordPointer = dataBlock.NextRecordPointer;
					}
				}
			}
		}

		internal List<Device> ConvertToRealTimeFormat(DeviceTemplateGenerator templateGenerator)
		{
			return ConvertToRealTimeFormat(0, DataBlocks.Count, templateGenerator);
		}

		/// <summary>
		/// Every record gets a fresh template. RecordNumber is 1-based, so index 0 becomes record
		/// 1. The range must lie inside DataBlocks.
		/// </summary>
		internal List<Device> ConvertToRealTimeFormat(int recordStartIndex, int recordCount, DeviceTemplateGenerator templateGenerator)
		{
			var result = new List<Device>();

			for (var i = recordStartIndex; i < recordStartIndex + recordCount; i++)
			{
				var device = templateGenerator.CreateDeviceTemplate();
				DataBlocks[i].ConvertToRealTimeFormat(device, templateGenerator.ParameterLookupTable);
				device.Data[0].RecordNumber = i + 1;
				result.Add(device);
			}
			return result;
		}
	}
}
