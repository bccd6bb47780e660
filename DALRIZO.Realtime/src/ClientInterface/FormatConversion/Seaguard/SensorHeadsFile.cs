/*
 * Describes the sensors in a Seaguard sensor heads file. The constructor sets StorageVersion to 2
 * and an empty list. CreateFromRealTimeXml fills the list from a device's first data entry. Read
 * loads a version, a count and that many descriptions from a binary file, and Write stores them in
 * the same order.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    using System.IO;
    using System.Text;
    using System.Collections.Generic;
    using DALRIZO.Realtime.RTOutSchema;

    public class SensorHeadsFile
    {
        public int StorageVersion { get; private set; }
        public int NumberOfSensors { get; private set; }
        public List<SensorDescription> SensorDescriptions { get; private set; }

        internal SensorHeadsFile()
        {
            StorageVersion = 2;
            SensorDescriptions = new List<SensorDescription>();
        }

        /// <summary>
        /// Appends to SensorDescriptions while resetting NumberOfSensors to 0 and counting up. A
        /// fresh instance keeps the two in step.
        /// </summary>
        internal void CreateFromRealTimeXml(Device device)
        {
            NumberOfSensors = 0;

            // Only device.Data[0] is used, so Data must hold at least one entry.
            foreach (SensorData sensorData in device.Data[0].SensorData)
            {
                SensorDescription seaguardDesc = new SensorDescription();
                // The index is passed before it is incremented, so the first sensor gets 0 and the
                // third gets 2.
                seaguardDesc.CreateFromRealTimeXml(sensorData, NumberOfSensors);
                SensorDescriptions.Add(seaguardDesc);
                ++NumberOfSensors;
            }
        }

        internal void Read(string path)
        {
            // Encoding.Unicode sets the encoding for the reader's own string reads.
            using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read), Encoding.Unicode))
            {
                StorageVersion = reader.ReadInt32();
                NumberOfSensors = reader.ReadInt32();
                // A zero or negative count read from the file adds no descriptions.
                for (int i = 0; i < NumberOfSensors; ++i)
                {
                    SensorDescription desc = new SensorDescription();
                    desc.Read(reader);
                    SensorDescriptions.Add(desc);
                }
            }
        }

        internal void Write(string path)
        {
            // FileMode.Create replaces any existing file. Write emits NumberOfSensors as the count
            // and then every list entry, and these agree after a single Read or
            // CreateFromRealTimeXml call.
            using (BinaryWriter writer = new BinaryWriter(File.Open(path, FileMode.Create, FileAccess.Write), Encoding.Unicode))
            {
                writer.Write(StorageVersion);
                writer.Write(NumberOfSensors);
                foreach (SensorDescription desc in SensorDescriptions)
                {
                    desc.Write(writer);
                }
            }
        }
    }
}
