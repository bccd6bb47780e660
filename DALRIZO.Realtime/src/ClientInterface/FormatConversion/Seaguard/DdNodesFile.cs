/*
 * Holds a dataset's table of sensor descriptions: a version header, a sensor count, and one
 * SensorXml entry per sensor. It also keeps a map from each sensor's ID string to that sensor's
 * zero-based position. The table is filled either from the first Data entry of a live Device
 * message or from a binary file. Write saves it in the same header-then-entries layout that Read
 * consumes. Read and CreateFromRealTimeXml both append to the existing collection and lookup
 * table, so running either one twice on an instance fails at the first repeated sensor ID when
 * Dictionary.Add throws.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    public class DdNodesFile
    {
        public const int CurrentSensorXmlVersion = 1;

        public const int CurrentStorageVersion = 2;

        public int SensorXmlVersion { get; private set; }

        public int StorageVersion { get; private set; }

        public int NumberOfSensors { get; private set; }
        
        public SensorXmlCollection SensorXmlCollection { get; private set; }

        public Dictionary<string, int> SensorXmlIdLookupTable { get; private set; }
     
        /// <summary>
        /// Starts with the current version constants and an empty table; Read later overwrites both
        /// versions with the values stored in the file.
        /// </summary>
        internal DdNodesFile()
        {
            this.SensorXmlVersion = CurrentSensorXmlVersion;
            this.StorageVersion = CurrentStorageVersion;
            this.NumberOfSensors = 0;
            this.SensorXmlCollection = new SensorXmlCollection();
            this.SensorXmlIdLookupTable = new Dictionary<string, int>();
        }

        /// <summary>
        /// Numbers the sensors of Data[0] as 0, 1, 2 and so on, in list order, and maps each sensor
        /// ID to its number. For three sensors the ids are 0, 1 and 2, and NumberOfSensors ends at
        /// 3.
        /// </summary>
        internal void CreateFromRealTimeXml(Device device)
        {
            // Local indexing
            int sensorXmlId = 0;
            
            foreach (SensorData sensor in device.Data[0].SensorData)
            {
                SensorXml sensorXml = new SensorXml();
                sensorXml.CreateFromRealTimeXml(sensor, sensorXmlId);

                this.SensorXmlCollection.Add(sensorXml);
                this.SensorXmlIdLookupTable.Add(sensor.ID, sensorXmlId);
                
                sensorXmlId = sensorXmlId + 1;
            }

            this.NumberOfSensors = sensorXmlId;
        }

        /// <summary>
        /// Reads three Int32 header values (sensor XML version, storage version, count) and then
        /// exactly that many entries. The lookup takes the Id each entry read for itself, not the
        /// loop index. The reader uses UTF-16 text encoding, the same as Write.
        /// </summary>
        internal void Read(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read), Encoding.Unicode))
            {
                SensorXmlVersion = reader.ReadInt32();
                StorageVersion = reader.ReadInt32();
                NumberOfSensors = reader.ReadInt32();

                for (int i = 0; i < NumberOfSensors; i++)
                {
                    SensorXml sensorXml = new SensorXml();
                    sensorXml.Read(reader);

                    this.SensorXmlCollection.Add(sensorXml);
                    this.SensorXmlIdLookupTable.Add(sensorXml.SensorData.ID, sensorXml.Id);
                }
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file. The header stores NumberOfSensors rather
        /// than the collection's count, so the two must agree for Read to get back the same
        /// entries.
        /// </summary>
        internal void Write(string path)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Open(path, FileMode.Create, FileAccess.Write), Encoding.Unicode))
            {
                writer.Write(this.SensorXmlVersion);
                writer.Write(this.StorageVersion);
                writer.Write(this.NumberOfSensors);

                foreach (SensorXml sensorXml in this.SensorXmlCollection)
                {
                    sensorXml.Write(writer);
                }
            }
        }
    }
}
