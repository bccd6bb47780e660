using System;
using System.IO;
using System.Linq;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    /// <summary>
    /// One sensor's description in the binary file: id, folder name and XML. It also holds the
    /// parsed sensor data and its parameters.
    /// </summary>
    public class SensorXml
    {
        public int Id { get; private set; }

        public string FolderName { get; private set; }

        public string OriginalXml { get; private set; }

        public string UpgradedXml { get; private set; }

        public ParameterInfoCollection ParameterInfoCollection { get; private set; }

        public int NumberOfParameters
        {
            get { return ParameterInfoCollection.Count; }
        }

        public DALRIZO.Realtime.RTOutSchema.SensorData SensorData { get; private set; }

        public string SerializedSensorData { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        internal SensorXml()
        {
            FolderName = "N/A";
            ParameterInfoCollection = new ParameterInfoCollection();
        }

        /// <summary>
        /// Wrapping the live data in a Data element gives it the same shape as an XML unit read
        /// from a file. No upgrade step is applied.
        /// </summary>
        internal void CreateFromRealTimeXml(RTOutSchema.SensorData sensorData, int sensorXmlId)
        {
            Id = sensorXmlId;

            var data = new RTOutSchema.Data { SensorData = new System.Collections.Generic.List<RTOutSchema.SensorData> { sensorData } };
            OriginalXml = data.Serialize();
            UpgradedXml = OriginalXml;

            CreateSensorDataFromXml();
        }

        /// <summary>
        /// Reads the SensorXml from a BinaryReader. The BianryReader should be positioned at the first byte
        /// of the SensorXml binary unit.
        /// </summary>
        /// <param name="reader"></param>
        internal void Read(BinaryReader reader)
        {
            // Field order must mirror Write: Int32 id, folder name, then the original XML.
            Id = reader.ReadInt32();
            FolderName = CStringConverter.ReadCString(reader);
            OriginalXml = CStringConverter.ReadCString(reader);
            // Write stores only the original XML, so the upgraded form is rebuilt on every read.
            UpgradedXml = RTOutSchema.OutputSchemaUpgrader.UpgradeDataXml(OriginalXml);

            CreateSensorDataFromXml();
        }

        /// <summary>
        /// Returns a deep copy of the RtOutSchema.SensorData object for this sensor. An already deserialized instance
        /// of this object already exists in this SensorXml object in order to increase performance. This function is
        /// used by the IO-stream write operation.
        /// </summary>
        /// <returns>A deep copy of the RtOutSchema.SensorData object for this sensor</returns>
        internal DALRIZO.Realtime.RTOutSchema.SensorData GetSensorDataClone()
        {
            // Deserializing the cached string gives each call an independent object. Callers can
            // change it without altering SensorData.
            return Serializer.Deserialize<DALRIZO.Realtime.RTOutSchema.SensorData>(SerializedSensorData);
        }

        /// <summary>
        /// Writes the SensorXml binary unit to BinaryWriter.
        /// </summary>
        /// <param name="writer"></param>
        internal void Write(BinaryWriter writer)
        {
            writer.Write(Id);
            CStringConverter.WriteCString(writer, FolderName);
            CStringConverter.WriteCString(writer, OriginalXml);
        }

        private void CreateSensorDataFromXml()
        {
            // The XML needs an xmlns namespace for the actual serialization to work.
            if (!UpgradedXml.Contains("xmlns="))
            {
                UpgradedXml = UpgradedXml.Replace("<Data ", "<Data xmlns=\"http://www.dalrizo.no/RTOutSchema\" ");
            }

            var dataXml = Serializer.Deserialize<DALRIZO.Realtime.RTOutSchema.Data>(UpgradedXml);
            // Only the first SensorData in the document is used. An empty list throws here.
            SensorData = dataXml.SensorData[0];
            // The version is set before the serialized copy is cached, so every clone carries 6.0.
            SensorData.ProtocolVerSpecified = true;
            SensorData.ProtocolVer = RTOutSchema.Device.CurrentProtocolVersion;
            SerializedSensorData = SensorData.Serialize();

            // Point parameters are added before time-series ones. A repeated index throws, because
            // the collection is keyed by index.
            if (SensorData != null && SensorData.Parameters != null && SensorData.Parameters.Point != null)
            {
                foreach (var param in SensorData.Parameters.Point)
                {
                    ParameterInfoCollection.Add(new ParameterInfo(param));
                }
            }

            if (SensorData != null && SensorData.Parameters != null && SensorData.Parameters.TimeSeries != null)
            {
                foreach (var param in SensorData.Parameters.TimeSeries)
                {
                    ParameterInfoCollection.Add(new ParameterInfo(param));
                }
            }
        }
    }
}
