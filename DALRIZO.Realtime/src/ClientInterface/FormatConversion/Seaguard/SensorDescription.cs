/*
 * Holds one sensor description entry and moves it between three forms. It can be built from a
 * realtime XML sensor record, read from a binary stream, or written to one. Read and Write handle
 * the same six fields in the same order: three Int32 values, then three C strings. A written entry
 * therefore reads back field for field.
 */
using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    /// <summary>
    /// Represents a single entry in a collection of Sensor Descriptions
    /// </summary>
    public class SensorDescription
    {

        /// <summary>
        /// 
        /// </summary>
        public int SensorXmlId { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public Int32 ObsoleteInt32Field { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public Int32 StorageVersion { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public String XmlElementName { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public String ObsoleteCStringField { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public String Description { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        internal SensorDescription()
        {
            // Entries built through CreateFromRealTimeXml keep this value of 2, because that
            // method never sets StorageVersion. Read replaces it with the stored value.
            this.StorageVersion = 0x02;
        }

        internal void CreateFromRealTimeXml(RTOutSchema.SensorData sensorData, int sensorXmlId)
        {
            this.SensorXmlId = sensorXmlId;
            // For XML-built entries the obsolete integer repeats the id, so both Int32 slots hold
            // the same number.
            this.ObsoleteInt32Field = sensorXmlId;
            this.ObsoleteCStringField = " - ";
            this.XmlElementName = "SensorData";
            this.Description = sensorData.Descr;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="reader"></param>
        internal void Read(BinaryReader reader)
        {
            this.SensorXmlId = reader.ReadInt32();
            this.ObsoleteInt32Field = reader.ReadInt32();
            this.StorageVersion = reader.ReadInt32();
            // The strings are read in a different order from the one the properties are declared
            // in. This order must stay identical to Write, or the fields land in the wrong
            // properties.
            this.ObsoleteCStringField = CStringConverter.ReadCString(reader);
            this.XmlElementName = CStringConverter.ReadCString(reader);
            this.Description = CStringConverter.ReadCString(reader);
        }

        internal void Write(BinaryWriter writer)
        {
            // BinaryWriter writes each int as four little-endian bytes, matching ReadInt32 in
            // Read.
            writer.Write(this.SensorXmlId);
            writer.Write(this.ObsoleteInt32Field);
            writer.Write(this.StorageVersion);
            CStringConverter.WriteCString(writer, this.ObsoleteCStringField);
            CStringConverter.WriteCString(writer, this.XmlElementName);
            CStringConverter.WriteCString(writer, this.Description);
        }

    }
}
