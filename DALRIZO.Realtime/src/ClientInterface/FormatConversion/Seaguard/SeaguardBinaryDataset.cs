/*
 * Collects the files of a Seaguard data folder: sensor descriptions, time tags, data records,
 * sensor heads and an optional XML node configuration. It converts between these files and
 * RTOutSchema Device messages. A dataset is filled in one of two ways. ReadFromSeaguardDataFolder
 * loads the files and then builds a device template from the configuration and the data start
 * time. Alternatively, repeated AddRecord calls build the sensor tables and the template from the
 * first incoming device and append the later ones. The template's SessionID is copied to
 * SessionId, which ties all added records to one session, and the template is passed to DataFile
 * whenever stored records are turned back into Device objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    public class SeaguardBinaryDataset
    {
        #region Private Constants

        /// <summary>
        /// Each file name starts with a directory separator and is appended directly to the folder, so
        /// callers pass the folder without a trailing separator.
        /// </summary>
        private static readonly string DdNodesFileName = Path.DirectorySeparatorChar + "DDNodes.dsc";
        private static readonly string TimeTagsFileName = Path.DirectorySeparatorChar + "Timetags.dat";
        private static readonly string DataFileName = Path.DirectorySeparatorChar + "DT000000.dat";
        private static readonly string SensorHeadsFileName = Path.DirectorySeparatorChar + "SensorHeads.dsc";
        private static readonly string ConfigurationFileName = Path.DirectorySeparatorChar + "NodeConfiguration.xml";

        #endregion

        #region Private Variables

        /// <summary>
        /// Device without sensor values, used as the pattern for converted records; it stays null
        /// until a folder is read or a first record is added.
        /// </summary>
        private Device m_DeviceTemplate;

        #endregion

        #region Public Properties

        public DdNodesFile DdNodesFile { get; private set; }

        public TimeTagsFile TimeTagsFile { get; private set; }

        public DataFile DataFile { get; private set; }

        public SensorHeadsFile SensorHeadsFile { get; private set; }

        public Config Configuration { get; private set; }

        public string SessionId { get; private set; }

        /// <summary>
        /// Returns 0 while no data file is loaded or started, so callers can test for an empty
        /// dataset without checking DataFile.
        /// </summary>
        public int NumberOfRecords
        {
            get
            {
                if (DataFile == null)
                {
                    return 0;
                }
                return DataFile.NumberOfRecords;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The folder must exist and have no trailing separator, because the file names are
        /// appended directly to it. DdNodesFile is read before DataFile, which takes it as an
        /// argument. Any failure inside the try is rethrown as InvalidOperationException, and
        /// properties assigned before the failure keep what was loaded.
        /// </summary>
        public void ReadFromSeaguardDataFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                throw new ArgumentNullException("folder", "The folder name cannot be null or empty.");
            }

            if (!Directory.Exists(folder))
            {
                throw new ArgumentException("The specified folder does not exist.", "folder");
            }

            try
            {
                this.DdNodesFile = new DdNodesFile();
                this.DdNodesFile.Read(folder + DdNodesFileName);

                this.TimeTagsFile = new TimeTagsFile();
                this.TimeTagsFile.Read(folder + TimeTagsFileName);

                this.DataFile = new DataFile();
                this.DataFile.ReadFromFile(folder + DataFileName, this.DdNodesFile);

                this.SensorHeadsFile = new SensorHeadsFile();
                this.SensorHeadsFile.Read(folder + SensorHeadsFileName);

                // NodeConfiguration.xml is optional; when it is absent, Configuration is not
                // assigned here.
                if(File.Exists(folder + ConfigurationFileName))
                {
                    this.Configuration = Config.Deserialize(File.ReadAllText(folder + ConfigurationFileName));
                }

                // The template needs the configuration and DataFile.StartTimestamp, and SessionId
                // is copied from the template, so this order must stay.
                CreateDeviceTemplateFromCurrentData();
                SetSessionIdFromTemplate();
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Reading Seaguard dataset from folder '" + folder + "' failed. See the InnerException for more details.", ex);
            }
        }

        /// <summary>
        /// Creates the folder when needed and writes only the parts that are non-null. Files in the
        /// folder for parts that are null are left as they are.
        /// </summary>
        public void WriteToSeaguardDataFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                throw new ArgumentNullException("folder", "The folder name cannot be null or empty.");
            }

            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                if (this.DdNodesFile != null)
                {
                    this.DdNodesFile.Write(folder + DdNodesFileName);
                }

                if (this.TimeTagsFile != null)
                {
                    this.TimeTagsFile.Write(folder + TimeTagsFileName);
                }

                if (this.DataFile != null)
                {
                    this.DataFile.Write(folder + DataFileName);
                }

                if (this.SensorHeadsFile != null)
                {
                    this.SensorHeadsFile.Write(folder + SensorHeadsFileName);
                }

                if(this.Configuration != null)
                {
                    File.WriteAllText(folder + ConfigurationFileName, this.Configuration.Serialize(), Encoding.UTF8);
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Writing Seaguard dataset to folder '" + folder + "' failed. See the InnerException for more details.", ex);
            }
        }

        /// <summary>
        /// All validation runs before any state changes, so a rejected device leaves the dataset
        /// untouched.
        /// </summary>
        public void AddRecord(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device", "Device instance cannot be null.");
            }

            if (string.IsNullOrEmpty(device.SessionID))
            {
                throw new InvalidOperationException("The device session ID cannot be null or empty.");
            }

            // Once the first record has set SessionId, every later device must carry the same
            // SessionID.
            if (SessionId != null && device.SessionID != SessionId)
            {
                throw new InvalidOperationException("Invalid session ID. Unable to add records from different recording sessions to the same data file.");
            }

            // Only Data[0] is checked and used, so a device needs at least one Data entry holding
            // at least one sensor.
            if (device.Data == null || device.Data.Count < 1 || device.Data[0].SensorData == null || device.Data[0].SensorData.Count < 1)
            {
                throw new InvalidOperationException("The device object contains no sensor data.");
            }

            try
            {
                // For the first accepted device, this block fixes the sensor layout, the template
                // and the session, and starts empty data and time-tag files that later devices
                // only extend.
                if (SessionId == null)
                {
                    // Create DDNodes file
                    this.DdNodesFile = new DdNodesFile();
                    this.DdNodesFile.CreateFromRealTimeXml(device);

                    // Create SensorHeads file
                    this.SensorHeadsFile = new SensorHeadsFile();
                    this.SensorHeadsFile.CreateFromRealTimeXml(device);

                    // Create template
                    CreateDeviceTemplate(device);
                    SetSessionIdFromTemplate();

                    this.DataFile = new DataFile();
                    this.TimeTagsFile = new TimeTagsFile();
                }

                // The time tag is added before the record, so it gets the data file's write
                // position as it stands before this record is appended.
                this.TimeTagsFile.AddRecord(device.Data[0].Time, this.DataFile.CurrentWritePosition);
                this.DataFile.AddRecord(device, this.DdNodesFile);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to add data record to the current dataset. See the InnerException for more details.", ex);
            }
        }

        /// <summary>
        /// Returns a copy made by a serialize/deserialize round trip, so callers can change it
        /// without altering the template used for later conversions. Returns null when no template
        /// exists yet.
        /// </summary>
        public Device GetDeviceMessageTemplate()
        {
            if (m_DeviceTemplate != null)
            {
                return Serializer.Deserialize<Device>(m_DeviceTemplate.Serialize());
            }
            return null;
        }

        /// <summary>
        /// Converts every stored record, using the template as the shape of each resulting Device.
        /// </summary>
        public List<Device> ConvertToRealTimeFormat()
        {
            if (DdNodesFile == null || DataFile == null)
            {
                throw new InvalidOperationException("No data is available for convertion.");
            }

            try
            {
                return this.DataFile.ConvertToRealTimeFormat(m_DeviceTemplate);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to convert the current dataset. See the InnerException for more details.", ex);
            }
        }

        public List<Device> ConvertToRealTimeFormat(int recordStartIndex, int recordCount)
        {
            if (DdNodesFile == null || DataFile == null)
            {
                throw new InvalidOperationException("No data is available for convertion.");
            }

            // The checks below throw ArgumentException outside the try, so they are not wrapped.
            // For 10 records, start 8 with count 2 passes, count 3 fails, and count 0 passes.
            if (recordStartIndex < 0 || recordStartIndex >= DataFile.NumberOfRecords)
            {
                throw new ArgumentException("Record start index out of range.", "recordStartIndex");
            }

            if (recordCount < 0 || (recordStartIndex + recordCount) > DataFile.NumberOfRecords)
            {
                throw new ArgumentException("Record count out of range.", "recordCount");
            }

            try
            {
                return this.DataFile.ConvertToRealTimeFormat(m_DeviceTemplate, recordStartIndex, recordCount);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to convert the current dataset. See the InnerException for more details.", ex);
            }

        }

        /// <summary>
        /// There is no range check here. A bad index surfaces as the wrapped exception from
        /// DataFile or from the [0] access on the one-record result.
        /// </summary>
        public Device ConvertToRealTimeFormat(int recordIndex)
        {
            if (DdNodesFile == null || DataFile == null)
            {
                throw new InvalidOperationException("No data is available for convertion.");
            }
            try
            {
                return this.DataFile.ConvertToRealTimeFormat(m_DeviceTemplate, recordIndex, 1)[0];
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to convert the current dataset. See the InnerException for more details.", ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the device through a serialize/deserialize round trip, so clearing fields does
        /// not touch the caller's object. It then clears addressing, response, config,
        /// notifications and sensor information, and unsets the time-correction, time-received and
        /// status flags. Finally it removes Data[0]'s sensor values while keeping that Data entry
        /// and its other fields.
        /// </summary>
        private void CreateDeviceTemplate(Device device)
        {
            m_DeviceTemplate = Serializer.Deserialize<Device>(device.Serialize());

            m_DeviceTemplate.To = null;
            m_DeviceTemplate.Response = null;
            m_DeviceTemplate.TimeCorrectionSpecified = false;
            m_DeviceTemplate.TimeReceivedSpecified = false;
            m_DeviceTemplate.StatusCodeSpecified = false;
            m_DeviceTemplate.Config = null;
            m_DeviceTemplate.Notifications = null;
            m_DeviceTemplate.SensorInformation = null;

            m_DeviceTemplate.Data[0].SensorData = null;
        }

        /// <summary>
        /// Builds the template for a dataset read from disk: an instrument at the current protocol
        /// version. Its identity comes from the configuration's platform node when one exists;
        /// otherwise it gets a new GUID and a generic description.
        /// </summary>
        private void CreateDeviceTemplateFromCurrentData()
        {
            this.m_DeviceTemplate = new Device()
            {
                DeviceTypeSpecified = true,
                DeviceType = DeviceType.Instrument,
                ProtocolVerSpecified = true,
                ProtocolVer = RTOutSchema.Device.CurrentProtocolVersion,                
            };

            // Extract Platform Info from Config
            NodeConfig platformConfig = this.Configuration == null ? null : this.Configuration.GetNodeConfigByNodeType(ENodeType.SeaguardPlatform);

            if (platformConfig != null)
            {
                ExtractTemplateInfoFromConfigFile(platformConfig);
            }
            else
            {                
                this.m_DeviceTemplate.ID = Guid.NewGuid().ToString();
                this.m_DeviceTemplate.Descr = "Converted Seaguard Data";
            }

            // Construct data container
            Data data = new Data();

            // Set SessionId
            if (this.DataFile.StartTimestamp > DateTime.MinValue)
            {
                // A real start time makes both IDs derive from it. The device session is the
                // device ID, a hyphen and the start time; the data session is the start time with
                // a literal Z appended. Re-reading a folder with a configured device ID therefore
                // yields the same IDs.
                this.m_DeviceTemplate.SessionID = this.m_DeviceTemplate.ID + "-" + this.DataFile.StartTimestamp.ToString("yyyy-MM-ddTHH:mm:ss");
                data.SessionID = this.DataFile.StartTimestamp.ToString("yyyy-MM-ddTHH:mm:ssZ");
            }
            else
            {
                // Without a start time, the device session and the data session are separate new
                // GUIDs that change on every read.
                m_DeviceTemplate.SessionID = Guid.NewGuid().ToString();
                data.SessionID = Guid.NewGuid().ToString();
            }

            this.m_DeviceTemplate.Data = new List<Data>() { data };
        }

        /// <summary>
        /// Copies ID, product details, description and site information from the platform node's
        /// configuration categories. ProdName is set before the description because it is passed as
        /// the second argument when "Node Description" is read. SystemInformation is replaced by a
        /// new list, and site values that are null or empty are left out of it.
        /// </summary>
        private void ExtractTemplateInfoFromConfigFile(NodeConfig platform)
        {
            // Set Basic device info
            this.m_DeviceTemplate.ID = platform.ID;

            // Factory maintenance
            PropertyCategory category = platform.GetConfigCategory(EConfigType.FactoryMaintenance).GetPropertyCategoryByDescr("Mandatory");
            this.m_DeviceTemplate.ProdNo = category.GetPropertyValue("Product Number");
            this.m_DeviceTemplate.ProdName = category.GetPropertyValue("Product Name");
            this.m_DeviceTemplate.SerialNo = category.GetPropertyValue("Serial Number");

            // User maintenance;
            category = platform.GetConfigCategory(EConfigType.UserMaintenance).GetPropertyCategoryByDescr("Mandatory");
            this.m_DeviceTemplate.Descr = category.GetPropertyValue("Node Description", this.m_DeviceTemplate.ProdName);

            // System info
            category = platform.GetConfigCategory(EConfigType.DeploymentSettings).GetPropertyCategoryByDescr("Site Info");

            this.m_DeviceTemplate.SystemInformation = new List<SystemInfo>();

            string value = category.GetPropertyValue("Owner");
            if (!string.IsNullOrEmpty(value))
            {
                this.m_DeviceTemplate.SystemInformation.Add(new SystemInfo(ESystemParameter.Owner, "Owner", value));
            }

            value = category.GetPropertyValue("Reference");
            if (!string.IsNullOrEmpty(value))
            {
                this.m_DeviceTemplate.SystemInformation.Add(new SystemInfo(ESystemParameter.Reference, "Reference", value));
            }

            value = category.GetPropertyValue("Location");
            if (!string.IsNullOrEmpty(value))
            {
                this.m_DeviceTemplate.SystemInformation.Add(new SystemInfo(ESystemParameter.Location, "Location", value));
            }

            // The property is read under the key "Geographic Position" but stored under the name
            // "Geographical Position".
            value = category.GetPropertyValue("Geographic Position");
            if (!string.IsNullOrEmpty(value))
            {
                this.m_DeviceTemplate.SystemInformation.Add(new SystemInfo(ESystemParameter.GeoPosition, "Geographical Position", value));
            }

            value = category.GetPropertyValue("Vertical Position");
            if (!string.IsNullOrEmpty(value))
            {
                this.m_DeviceTemplate.SystemInformation.Add(new SystemInfo(ESystemParameter.VerticalPosition, "Vertical Position", value));
            }
        }

        /// <summary>
        /// Keeps SessionId equal to the template's SessionID; AddRecord compares incoming devices
        /// against it.
        /// </summary>
        private void SetSessionIdFromTemplate()
        {
            this.SessionId = this.m_DeviceTemplate.SessionID;
        }

        #endregion
    }
}
