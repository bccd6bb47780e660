/*
 * Represents one data record: a byte size, a count of sensor readings, the readings and a
 * timestamp. A record is filled either from real-time XML data, using a DdNodesFile to find each
 * sensor's SensorXml, or from a binary stream. It can then be written back as binary or turned
 * into an RTOutSchema Device built from a template. The binary form is a 32-bit record size, then
 * a 32-bit reading count, then each reading in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    public class DataRecord
    {
        public int RecordSize { get; private set; }

        public int NumberOfSensorReadings { get; private set; }

        public IList<SensorReading> SensorReadings { get; private set; }

        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        internal DataRecord()
        {
            SensorReadings = new List<SensorReading>();
            Timestamp = DateTime.MinValue;
        }

        /// <summary>
        /// Returns the record's byte size: the sum of the sizes returned by each reading's
        /// CreateFromRealTimeXml, plus 4. For example, two readings returning 20 and 28 give 52.
        /// </summary>
        internal int CreateFromRealTimeXml(RTOutSchema.Data data, DdNodesFile ddNodesFile)
        {
            RecordSize = 0;
            NumberOfSensorReadings = data.SensorData.Count;
            Timestamp = data.Time;

            foreach (var sensorData in data.SensorData)
            {
                // Maps the sensor ID to a sensor XML id, then maps that id to the SensorXml passed
                // to the reading.
                var sensorXmlId = ddNodesFile.SensorXmlIdLookupTable[sensorData.ID];
                var sensorXml = ddNodesFile.SensorXmlCollection[sensorXmlId];
                var sensorReading = new SensorReading();
                RecordSize += sensorReading.CreateFromRealTimeXml(sensorData, sensorXml, Timestamp);

                this.SensorReadings.Add(sensorReading);
            }

            RecordSize += 4; // Record-size is part of the record
            return RecordSize;
        }

        internal void Read(BinaryReader reader, DdNodesFile ddNodesFile)
        {
            RecordSize = reader.ReadInt32();
            NumberOfSensorReadings = reader.ReadInt32();
            // When the count is zero or negative, no readings are read and Timestamp keeps
            // DateTime.MinValue from the constructor.
            if (NumberOfSensorReadings < 1)
            {
                return;
            }

            for (var i = 0; i < NumberOfSensorReadings; ++i)
            {
                var sensorReading = new SensorReading();
                sensorReading.Read(reader, ddNodesFile, i);
                this.SensorReadings.Add(sensorReading);
            }

            // The record's timestamp is taken from its first reading.
            Timestamp = this.SensorReadings[0].Timestamp;
        }

        internal DALRIZO.Realtime.RTOutSchema.Device ConvertToRealTimeFormat(string deviceTemplate)
        {
            // The template must deserialize to a Device with at least one Data element; only
            // Data[0] is filled.
            var device = DALRIZO.Realtime.RTOutSchema.Device.Deserialize(deviceTemplate);
            device.Time = Timestamp;
            device.Data[0].Time = Timestamp;
            // Any SensorData the template already had in Data[0] is replaced by the converted
            // readings, in record order.
            device.Data[0].SensorData = this.SensorReadings.Select(sensorReading => sensorReading.ConvertToRealTimeFormat()).ToList();
            return device;
        }

        /// <summary>
        /// Writes a record to a BinaryWriter
        /// </summary>
        /// <param name="writer"></param>
        internal void Write(BinaryWriter writer, bool writeStatus)
        {
            // RecordSize and the count are written as stored; they are not recomputed from
            // SensorReadings.
            writer.Write(RecordSize);
            writer.Write(NumberOfSensorReadings);
            foreach (var sensorReading in this.SensorReadings)
            {
                sensorReading.Write(writer, writeStatus);
            }
        }
    }
}
