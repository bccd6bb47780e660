/*
 * Holds one sensor's reading in a binary record: sensor id, time stamp, an optional status byte
 * and the sensor's parameters. It is filled either from realtime XML, in which case it also
 * returns its byte length in the file, or by reading the binary layout. It can write that layout
 * back and convert to realtime sensor data using the sensor description found for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTOutSchema;
using Parameter = DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard.Parameter;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
	public class SensorReading
	{
		public int SensorXmlId { get; private set; }

		public DateTime Timestamp { get; private set; }

		public byte Status { get; private set; }

		public IList<Parameter> Parameters { get; private set; }

		public SensorXml SensorXml { get; private set; }

		internal SensorReading()
		{
			Parameters = new List<Parameter>();
		}

		internal int CreateFromRealTimeXml(SensorData sensorData, SensorXml sensorXml, DateTime timestamp)
		{
			SensorXml = sensorXml;
			SensorXmlId = sensorXml.Id;
			Timestamp = timestamp;
			// When no status code is given, Status keeps its default of 0.
			if (sensorData.StatusCodeSpecified)
			{
				Status = (byte)sensorData.StatusCode;
			}

			// The fixed header takes 4 + 8 + 1 = 13 bytes before any parameter bytes are added.
			int inFileLenght = 0;
			inFileLenght += sizeof(int);			// Node ID
			inFileLenght += sizeof(double);			// TimeStamp
			inFileLenght += sizeof(byte);			// Status


			if (sensorData.Parameters == null)
			{
				return inFileLenght;
			}

			// Points come before time series, and each parameter's id must exist in the sensor
			// description's collection.
			foreach (var parameter in (sensorData.Parameters.Point ?? new List<RTOutSchema.Parameter>()).Concat(sensorData.Parameters.TimeSeries ?? new List<TimeSeries>()))
			{
				var paramInfo = SensorXml.ParameterInfoCollection[parameter.ID];
				var p = new Parameter(paramInfo);
				inFileLenght += p.CreateFromRealTimeXml(parameter);
				Parameters.Add(p);

				if (p.MissingValueErrorDetected)
				{
					// A missing value in any parameter sets the reading's status to 6.
					Status = 6;
				}
			}

			return inFileLenght;
		}

		internal void Read(BinaryReader reader, DdNodesFile ddNodesFile, int index)
		{
			SensorXmlId = reader.ReadInt32();
			Timestamp = DateTime.FromOADate(reader.ReadDouble());
			// Files below storage version 2 carry no status bytes, either for the reading or for
			// its parameters.
			var hostHasStatusField = ddNodesFile.StorageVersion >= 2;
			if (hostHasStatusField)
			{
				Status = reader.ReadByte();
			}

			// Looks the sensor up by id and falls back to its position in the collection when the
			// id is unknown.
			SensorXml = GetSensorXml(ddNodesFile.SensorXmlCollection, index);

			var parameterLists = new Dictionary<int, List<Parameter>>();

			// Scalars are grouped before arrays. With a status field, the group is the declared
			// index divided by 16, modulo 17: index 40 gives group 2, and index 300 gives 18 % 17
			// = 1. Without a status field, indexes are counted 0, 1, 2 in this order instead, so
			// the first 16 parameters all fall into group 0.
			var nextMissingParameterId = 0;
			foreach (var paramInfo in SensorXml.ParameterInfoCollection)
			{
				if (!paramInfo.IsArray)
				{
					var parameterIndex = !hostHasStatusField ? nextMissingParameterId++ : int.Parse(paramInfo.Index);
					var paramterId = parameterIndex / 16;
					var byteGroup = paramterId % 17;

					var p = new Parameter(paramInfo);

					if (!parameterLists.ContainsKey(byteGroup))
					{
						parameterLists.Add(byteGroup, new List<Parameter>());
					}

					parameterLists[byteGroup].Add(p);
					Parameters.Add(p);
				}
			}

			foreach (var paramInfo in SensorXml.ParameterInfoCollection)
			{
				if (paramInfo.IsArray)
				{
					var parameterIndex = !hostHasStatusField ? nextMissingParameterId++ : int.Parse(paramInfo.Index);
					var paramterId = parameterIndex / 16;
					var byteGroup = paramterId % 17;

					var p = new Parameter(paramInfo);

					if (!parameterLists.ContainsKey(byteGroup))
					{
						parameterLists.Add(byteGroup, new List<Parameter>());
					}

					parameterLists[byteGroup].Add(p);
					Parameters.Add(p);
				}
			}

			// Bytes are read group by group from 0 to 16, each group in reverse of its insertion
			// order. Parameters itself keeps the scalars-then-arrays order.
			for (var i = 0; i < 17; i++)
			{
				if (parameterLists.ContainsKey(i))
				{
					var list = parameterLists[i];
					list.Reverse();
					foreach (var parameter in list)
					{
						parameter.Read(reader, hostHasStatusField);
					}
				}
			}
		}

		private SensorXml GetSensorXml(SensorXmlCollection sensors, int index)
		{
			return sensors.Contains(SensorXmlId) ? sensors[SensorXmlId] : sensors.ToArray()[index];
		}

		/// <summary>
		/// Each point and time series of the clone takes the value of the parameter with its id.
		/// </summary>
		internal SensorData ConvertToRealTimeFormat()
		{
			var sensorData = SensorXml.GetSensorDataClone();
			sensorData.StatusCode = Status;
			sensorData.StatusCodeSpecified = true;
			foreach (var point in sensorData.Parameters.Point.Concat(sensorData.Parameters.TimeSeries))
			{
				// Exactly one parameter must have the point's id as its index; otherwise Single
				// throws.
				var parameter = Parameters.Single(p => p.Info.Index == point.ID);
				point.StatusCode = parameter.Status;
				point.StatusCodeSpecified = true;
				point.Value = parameter.Serialize();
			}

			return sensorData;
		}

		internal void Write(BinaryWriter writer, bool writeStatus)
		{
			writer.Write(SensorXmlId);
			// The time is written as an OLE Automation date, matching FromOADate in Read.
			writer.Write(Timestamp.ToOADate());
			if (writeStatus)
			{
				writer.Write(Status);
			}
			// Same order as Read: groups of index / 16 % 17 ascending, each group in reverse of the
			// scalars-then-arrays order.
			var ordered = Parameters.Where(x => !x.Info.IsArray).Concat(Parameters.Where(x => x.Info.IsArray)).Reverse().OrderBy(x => int.Parse(x.Info.Index) / 16 % 17);
			foreach (var p in ordered)
			{
				p.Write(writer, writeStatus);
			}
		}
	}
}
