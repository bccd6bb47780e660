/*
 * Reads a binary configuration file for a current profiler instrument and turns it, together with
 * a parsed data description file, into a real-time configuration made of one node per device or
 * data group. Read must run first. It fills the version and fourteen section objects in the fixed
 * order they occur in the stream, and every node builder depends on state that Read sets.
 * GenerateRealTimeConfig then calls the builders in a fixed order and skips those whose sensors
 * the sections mark unavailable. It collects the nodes into RealTimeConfig and indexes every node
 * except the recorder by sensor type in ConfigLookupTable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.ClientInterface.Utilities;
using System.Diagnostics.CodeAnalysis;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// Marked non-CLS-compliant because public members expose unsigned types such as the ushort
    /// ConfigVersion.
    /// </summary>
    [CLSCompliant(false)]
    public class ConfigFile
    {
        /// <summary>
        /// Highest file version Read accepts. A file whose leading word is larger is rejected
        /// before any section is read.
        /// </summary>
        public const int CurrentConfigVersion = 2;

        /// <summary>
        /// Identity of the platform node. The product number also starts the config ID built in
        /// GenerateRealTimeConfig.
        /// </summary>
        public const string PlatformProductNumber = "0600";
        public const string PlatformProductName = "RDCP600";
        public const string PlatformDescription = "Current Profiler";

        /// <summary>
        /// Identity of the recorder node. GenerateRealTimeConfig always adds this node but never
        /// enters it in ConfigLookupTable.
        /// </summary>
        public const string RecorderProductNumber = "RDCPRE100";
        public const string RecorderProductName = "RDCP Recorder";
        public const string RecorderDescription = "RDCP Recorder";

        public const string InstrumentStatusProdNo = "IS600";
        public const string InstrumentStatusProdName = "Instrument Status";
        public const string InstrumentStatusDescription = "Instrument Status";

        public const string CompassTiltProdNo = "3777";
        public const string CompassTiltProdName = "Compass/Tilt Sensor";
        public const string CompassTiltDescription = "Compass/Tilt";

        public const string DerivedParametersProdNo = "VP600";
        public const string DerivedParametersProdName = "RDCP600 Derived Parameters";
        public const string DerivedParametersDescription = "Derived Parameters";

        public const string WaveProdNo = "PW600";
        public const string WaveProdName = "Pressure Based Wave";
        public const string WaveDescription = "Pressure Based Wave";

        public const string AddOnSensorProdNo = "AO600";
        public const string AddOnSensorProdName = "Add On Sensors";
        public const string AddOnSensorDescription = "Add On Sensors";

        public const string SurfaceCellProdNo = "SC600";
        public const string SurfaceCellProdName = "Surface Cell Sensors";
        public const string SurfaceCellDescription = "Surface Cell";

        public const string ProfileProdNo = "PF600";
        public const string ProfileProdName = "Profiler";
        public const string ProfileDescription = "Profiler Data";

        /// <summary>
        /// Serial number for nodes that have no sensor-specific serial. It is also passed to every
        /// sensor block lookup and used in placeholder add-on channel data.
        /// </summary>
        public const string DefaultSerialNumber = "0";

        #region private classes
        /// <summary>
        /// Holds the four properties built for one add-on channel, so the caller can spread them
        /// over four property categories with one property per category.
        /// </summary>
        private class AddOnChannelInfo
        {
            public Property Enabled { get; set; }
            public Property SerialNumber { get; set; }
            public Property Description  { get; set; }
            public Property SensorType { get; set; }        
        }
        #endregion

        #region properties

        /// <summary>
        /// Set by Read from the first word of the file. Only values up to CurrentConfigVersion get
        /// past that check, and every node skeleton receives this value.
        /// </summary>
        public ushort ConfigVersion { get; private set; }

        /// <summary>
        /// This section and those below stay null until Read assigns freshly read objects. The node
        /// builders dereference them, so calling GenerateRealTimeConfig before Read throws
        /// NullReferenceException.
        /// </summary>
        public HardwareConfig HardwareConfig { get; private set; }

        public PressureConfig PressureConfig { get; private set; }

        public CompTiltConfig CompTiltConfig { get; private set; }

        public ProfileConfig ProfileConfig { get; private set; }

        public SiteInfoConfig SiteInfoConfig { get; private set; }

        public Sr10SensorConfig Sr10Config { get; private set; }

        public VirtualSensorConfig VirtualSensorConfig { get; private set; }

        public TimingConfig TimingConfig { get; private set; }

        public BatteryConfig BatteryConfig { get; private set; }

        public SiteFixedParameterConfig SiteFixedParameterConfig { get; private set; }

        public PingCountConfig PingCountConfig { get; private set; }

        public WaveConfig WaveConfig { get; private set; }

        public VersionInfoConfig VersionInfoConfig { get; private set; }

        public PulseAttenuationConfig PulseAttenuationConfig { get; private set; }

        /// <summary>
        /// Result of the last GenerateRealTimeConfig call. It is assigned only after every node has
        /// been built, so a failing call leaves the previous value in place.
        /// </summary>
        public Config RealTimeConfig { get; private set; }

        /// <summary>
        /// Maps sensor types to nodes from the last GenerateRealTimeConfig call. Sensors that were
        /// skipped have no entry and the recorder never has one, so readers must expect missing
        /// keys.
        /// </summary>
        public Dictionary<ERdcpSensorType, NodeConfig> ConfigLookupTable { get; private set; }
        #endregion
        #region methods

        /// <summary>
        /// Builds nodes in a fixed order: platform, recorder, instrument status, compass/tilt,
        /// pressure, temperature, derived parameters, wave, add-on sensors, surface cell, profiler.
        /// Six nodes are added on every call and five depend on flags read from the file, so the
        /// list holds between 6 and 11 nodes.
        /// </summary>
        public void GenerateRealTimeConfig(DateTime configTime, DataDescriptionFile dataDescriptionFile)
        {
            // The ID joins the platform product number, the station serial number and the time as
            // given, formatted with a literal T and Z. For serial 1234 it reads "0600-1234-"
            // followed by the timestamp.
            Config realTimeConfig = new Config
            {
                Time = configTime,
                ID = PlatformProductNumber + "-" + dataDescriptionFile.StationBlock.SerialNumber + "-" +
                                 configTime.ToString("yyyy-MM-ddTHH:mm:ssZ")
            };

            var nodeConfigs = new List<NodeConfig>();
            // A new dictionary on each call keeps the builders' Dictionary.Add calls from throwing
            // on keys left from an earlier call. The table is replaced here, before any node
            // exists, so a failing call leaves it only partly filled.
            ConfigLookupTable = new Dictionary<ERdcpSensorType, NodeConfig>();

            // Platform node
            nodeConfigs.Add(CreatePlatformNodeConfig(dataDescriptionFile.StationBlock, dataDescriptionFile.DeploymentInfoBlock));

            // Recorder node
            nodeConfigs.Add(CreateRecorderNodeConfig());

            // Instrument status sensor node
            nodeConfigs.Add(CreateInstrumentStatusSensorNodeConfig());

            // Compass Tilt sensor node
            if (CompTiltConfig.CompTiltAvailable)
            {
                // Reached only when the compass/tilt section reports the sensor available;
                // otherwise ConfigLookupTable gets no CompassTilt entry.
                nodeConfigs.Add(CreateCompassTiltSensorNodeConfig(dataDescriptionFile));
            }

            // Pressure sensor node
            if (PressureConfig.PressureAvailable)
            {
                // Reached only when the pressure section reports pressure available, so the
                // Pressure key is present only in that case.
                nodeConfigs.Add(CreatePressureSensorNodeConfig(dataDescriptionFile));
            }

            // Temperature sensor node
            if (Sr10Config.TemperatureAvailable)
            {
                // The temperature flag comes from the SR10 sensor section, not from a separate
                // temperature section.
                nodeConfigs.Add(CreateTemperatureSensorNodeConfig(dataDescriptionFile));
            }

            // Derived Parameters sensor node
            nodeConfigs.Add(CreateDerivedParametersSensorNodeConfig());

            // Wave sensor node
            if (WaveConfig.WaveAvailable)
            {
                // The wave node depends on the wave section flag, and its settings also come from
                // that section.
                nodeConfigs.Add(CreateWaveSensorNodeConfig());
            }

            // Add on sensor node
            nodeConfigs.Add(CreateAddOnSensorNodeConfig(dataDescriptionFile));

            // Surface cell sensor node
            if (ProfileConfig.UseSurfaceCell)
            {
                // The surface cell node is gated by a profile setting rather than a sensor
                // availability flag.
                nodeConfigs.Add(CreateSurfaceCellNodeConfig());
            }

            // Profile sensor node
            nodeConfigs.Add(CreateProfileNodeConfig());

            // build the real time config
            realTimeConfig.NodeConfig = nodeConfigs;
            // Assigned last, so callers never see a half-filled node list through this property.
            RealTimeConfig = realTimeConfig;
        }

        /// <summary>
        /// Reads the file strictly in sequence with a reader set to Encoding.Unicode, so any text
        /// read through it is UTF-16 little-endian. Sections are read back to back with no offsets.
        /// Moving or dropping a read shifts every later section onto the wrong bytes.
        /// </summary>
        internal void Read(string path)
        {
            // The using block disposes the reader and the file stream even when the version check
            // or a section read throws. Sections assigned before such a failure keep their new
            // objects.
            using (BinaryReader fileReader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read), Encoding.Unicode))
            {
                //Get the version of the ini file
                ConfigVersion = fileReader.Read_WORD();

                // For example, version 2 is read and version 3 is rejected. Because ConfigVersion
                // is assigned before this check, it already holds the rejected value when the
                // exception is raised.
                if (ConfigVersion > CurrentConfigVersion)
                {
                    throw new InvalidOperationException("Unable to read configuration file with file version " + ConfigVersion);
                }

                HardwareConfig = new HardwareConfig();
                HardwareConfig.Read(fileReader);
                
                PressureConfig = new PressureConfig();
                PressureConfig.Read(fileReader);

                CompTiltConfig = new CompTiltConfig();
                CompTiltConfig.Read(fileReader);

                ProfileConfig = new ProfileConfig();
                ProfileConfig.Read(fileReader);

                SiteInfoConfig = new SiteInfoConfig();
                SiteInfoConfig.Read(fileReader);

                Sr10Config = new Sr10SensorConfig();
                Sr10Config.Read(fileReader);

                VirtualSensorConfig = new VirtualSensorConfig();
                VirtualSensorConfig.Read(fileReader);

                TimingConfig = new TimingConfig();
                TimingConfig.Read(fileReader);

                BatteryConfig = new BatteryConfig();
                BatteryConfig.Read(fileReader);

                SiteFixedParameterConfig = new SiteFixedParameterConfig();
                SiteFixedParameterConfig.Read(fileReader);

                PingCountConfig = new PingCountConfig();
                PingCountConfig.Read(fileReader);

                WaveConfig = new WaveConfig();
                // Wave and version info are the only sections whose Read receives the file
                // version. Every other section gets only the reader.
                WaveConfig.Read(fileReader, ConfigVersion);

                VersionInfoConfig = new VersionInfoConfig();
                VersionInfoConfig.Read(fileReader, ConfigVersion);

                PulseAttenuationConfig = new PulseAttenuationConfig();
                PulseAttenuationConfig.Read(fileReader);
            }
        }

        /// <summary>
        /// Creates a skeleton carrying the station serial number. It then appends five firmware
        /// categories to the factory maintenance categories the skeleton already holds, and
        /// replaces the deployment settings with a single Site Info category.
        /// </summary>
        private NodeConfig CreatePlatformNodeConfig(StationBlock stationBlock, DeploymentInfoBlock deploymentInfoBlock)
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(PlatformProductNumber, PlatformProductName, stationBlock.SerialNumber,
                                                                    PlatformDescription, false, ENodeType.RdcpPlatform, ConfigVersion);

            // factory maintenance
            var windowsAppProperties = new PropertyCategory
                {
                    ID = 1,
                    Descr = "Windows CE Application",
                    Property = new List<Property>
                        {
                            new Property(0, "Version", "VT_BSTR", "R1", VersionInfoConfig.ApplicationVersion),
                            new Property(1, "Build", "VT_BSTR", "R1", VersionInfoConfig.ApplicationBuild),
                            new Property(2, "Name", "VT_BSTR", "R1", VersionInfoConfig.ApplicationName)

                        }
                };
            // Platform version, build and name come from the version info section, which is read
            // with the file version.
            var windowsPlatformProperties = new PropertyCategory
                {
                    ID = 2,
                    Descr = "Windows CE Platform",
                    Property = new List<Property>
                        {
                            new Property(0, "Version", "VT_BSTR", "R1", VersionInfoConfig.PlatformVersion),
                            new Property(1, "Build", "VT_BSTR", "R1", VersionInfoConfig.PlatformBuild),
                            new Property(2, "Name", "VT_BSTR", "R1", VersionInfoConfig.PlatformName)

                        }
                };
            // This category and the two after it have only version and build properties, with no
            // name.
            var dspProperties = new PropertyCategory
                {
                    ID = 3,
                    Descr = "Digital Signal Processor",
                    Property = new List<Property>
                        {
                            new Property(0, "Version", "VT_BSTR", "R1", VersionInfoConfig.DspVersion),
                            new Property(1, "Build", "VT_BSTR", "R1", VersionInfoConfig.DspBuild)
                        }
                };
            var sensorboardProperties = new PropertyCategory
                {
                    ID = 4,
                    Descr = "Sensor Board Processor",
                    Property = new List<Property>
                        {
                            new Property(0, "Version", "VT_BSTR", "R1", VersionInfoConfig.SensorboardSwVersion),
                            new Property(1, "Build", "VT_BSTR", "R1", VersionInfoConfig.SensorboardSwBuild)
                        }
                };
            var compProperties = new PropertyCategory
                {
                    ID = 5,
                    Descr = "Compass Processor",
                    Property = new List<Property>
                        {
                            new Property(0, "Version", "VT_BSTR", "R1", VersionInfoConfig.CompassSwVersion),
                            new Property(1, "Build", "VT_BSTR", "R1", VersionInfoConfig.CompassSwBuild)
                        }
                };
            // AddRange keeps any factory maintenance categories the skeleton created and appends
            // categories with IDs 1 to 5 after them.
            nodeConfig.GetConfigCategory(EConfigType.FactoryMaintenance).PropertyCategory.AddRange(
                new List<PropertyCategory>
                    {
                        windowsAppProperties,
                        windowsPlatformProperties,
                        dspProperties,
                        sensorboardProperties,
                        compProperties
                    });
            

            // deployment settings
            var platformSettings = new PropertyCategory
                {
                    ID = 0,
                    Descr = "Site Info",
                    Property = new List<Property>
                                               {
                                                   new Property(0, "Location", "VT_BSTR", "R1W1", deploymentInfoBlock.StationLocation),
                                                   new Property(1, "Owner", "VT_BSTR", "R1W1", stationBlock.InstrumentOwner),
                                                   new Property(2, "Contact", "VT_BSTR", "R1W1", deploymentInfoBlock.ContactPerson),
                                                   new Property(3, "Longitude", "VT_BSTR", "R1W1", deploymentInfoBlock.Longitude),
                                                   new Property(4, "Latitude", "VT_BSTR", "R1W1", deploymentInfoBlock.Latitude),
                                                   new Property(5, "Altitude", "VT_BSTR", "R1W1", deploymentInfoBlock.Altitude),
                                                   new Property(6, "Estimated Installation Depth", "VT_R8", "R1W1", SiteInfoConfig.EstimatedInstallationDepth.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(7, "Magnetic Correction", "VT_R8", "R1W1", SiteInfoConfig.MagneticCorrection.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(8, "Local G", "VT_R8", "R1W1", SiteInfoConfig.LocalG.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(9, "Heading", "VT_R8", "R1W1", SiteFixedParameterConfig.Heading.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(10, "Pitch", "VT_R8", "R1W1", SiteFixedParameterConfig.Pitch.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(11, "Roll", "VT_R8", "R1W1", SiteFixedParameterConfig.Roll.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(12, "Air Pressure", "VT_R8", "R1W1", SiteFixedParameterConfig.AirPressure.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(13, "Pressure", "VT_R8", "R1W1", SiteFixedParameterConfig.Pressure.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(14, "Temperature", "VT_R8", "R1W1", SiteFixedParameterConfig.Temperature.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(15, "Conductivity", "VT_R8", "R1W1", SiteFixedParameterConfig.Conductivity.ToString("F2", CultureInfo.InvariantCulture)),
                                                   new Property(16, "Speed Of Sound", "VT_UI4", "R1W1", SiteFixedParameterConfig.SpeedOfSound.ToString(CultureInfo.InvariantCulture)),
                                                   new Property(17, "Use Fixed Compass", "VT_BOOL", "R1W1", SiteFixedParameterConfig.UseFixedCompass.ToString().ToLowerInvariant()),
                                                   new Property(18, "Use Air Pressure", "VT_BOOL", "R1W1", SiteFixedParameterConfig.UseAirPressure.ToString().ToLowerInvariant()),
                                                   new Property(19, "Use Pressure", "VT_BOOL", "R1W1", SiteFixedParameterConfig.UsePressure.ToString().ToLowerInvariant()),
                                                   new Property(20, "Use Temperature", "VT_BOOL", "R1W1", SiteFixedParameterConfig.UseTemperature.ToString().ToLowerInvariant()),
                                                   new Property(21, "Use Conductivity", "VT_BOOL", "R1W1", SiteFixedParameterConfig.UseConductivity.ToString().ToLowerInvariant()),
                                                   new Property(22, "Use Speed Of Sound", "VT_BOOL", "R1W1", SiteFixedParameterConfig.UseSpeedOfSound.ToString().ToLowerInvariant())
                                               }
                };
            // Numeric site values are written as invariant-culture text with the F2 pattern, so
            // 12.5 becomes "12.50" and -1.5 becomes "-1.50" under any locale; Speed Of Sound is
            // formatted without F2. Booleans pass through ToString and lower-casing, giving "true"
            // or "false". Assigning a new list here discards any deployment categories the
            // skeleton made, unlike the AddRange above.
            nodeConfig.GetConfigCategory(EConfigType.DeploymentSettings).PropertyCategory = new List<PropertyCategory> { platformSettings };

            // Only the platform builder registers under the Platform key. The first Add on a
            // freshly created table cannot collide.
            ConfigLookupTable.Add(ERdcpSensorType.Platform, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// The recorder is a bare skeleton with serial "0" and no added categories. Unlike every
        /// other builder, it adds nothing to ConfigLookupTable.
        /// </summary>
        private NodeConfig CreateRecorderNodeConfig()
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(RecorderProductNumber, RecorderProductName, DefaultSerialNumber,
                                                                    RecorderDescription, false, ENodeType.Recorder, ConfigVersion);
            return nodeConfig;
        }


        /// <summary>
        /// Builds one Output Enabled category of four lower-cased boolean flags with IDs 0 to 3.
        /// The flags are drawn from four different sections: SR10 reference, battery voltage, ping
        /// count and pulse attenuation.
        /// </summary>
        private NodeConfig CreateInstrumentStatusSensorNodeConfig()
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(InstrumentStatusProdNo, InstrumentStatusProdName, DefaultSerialNumber,
                                                                    InstrumentStatusDescription, true, ENodeType.SystemParameters, ConfigVersion);
            
            // output settings
            var referenceProperty = new Property(0, "Reference", "VT_BOOL", "R3W3", Sr10Config.ReferenceAvailable.ToString().ToLowerInvariant());
            var batteryProperty = new Property(1, "Battery Voltage", "VT_BOOL", "R3W3", BatteryConfig.BatteryVoltageAvailable.ToString().ToLowerInvariant());
            var pingCountProperty = new Property(2, "Ping Count", "VT_BOOL", "R3W3", PingCountConfig.PingCountAvailable.ToString().ToLowerInvariant());
            var pulseAttenuationProperty = new Property(3, "Pulse Attenuation", "VT_BOOL", "R3W3", PulseAttenuationConfig.PulseAttenuationAvailable.ToString().ToLowerInvariant());

            var outputEnabledProperties = new PropertyCategory
            {
                ID = 0,
                Descr = "Output Enabled",
                Property = new List<Property> { referenceProperty, batteryProperty, pingCountProperty, pulseAttenuationProperty }
            };
            // Assigning a new list replaces whatever system configuration categories the skeleton
            // held.
            nodeConfig.GetConfigCategory(EConfigType.SystemConfiguration).PropertyCategory = new List<PropertyCategory> { outputEnabledProperties };


            ConfigLookupTable.Add(ERdcpSensorType.InstrumentStatus, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// Finds the sensor block that owns the heading parameter and takes the node's serial
        /// number and description from it. The constants are only passed into the lookup. The
        /// skeleton's factory maintenance config must already contain a category described as
        /// "Mandatory", or the Add that follows fails.
        /// </summary>
        private NodeConfig CreateCompassTiltSensorNodeConfig(DataDescriptionFile dataDescriptionFile)
        {
            SensorBlockInfo info = dataDescriptionFile.FindSensorBlockInfoFromParamId(CompTiltConfig.IndexHeadingParamId, DefaultSerialNumber, CompassTiltDescription);

            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(CompassTiltProdNo, CompassTiltProdName, info.SerialNumber,
                                                                    info.Description, true, ENodeType.CompassTilt, ConfigVersion);
            // A null or empty sensor type leaves the Mandatory category unchanged. Otherwise a
            // Sensor Type property with ID 3 is appended to it.
            if(!String.IsNullOrEmpty(info.Type))
            {
                nodeConfig.GetConfigCategory(EConfigType.FactoryMaintenance).GetPropertyCategoryByDescr("Mandatory").Property.Add(
                    new Property(3, "Sensor Type", "VT_BSTR", "R1", info.Type));
            }
            
            ConfigLookupTable.Add(ERdcpSensorType.CompassTilt, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// Follows the same pattern as the compass builder, keyed on the absolute pressure
        /// parameter ID. The product number and name are inline literals rather than class
        /// constants.
        /// </summary>
        private NodeConfig CreatePressureSensorNodeConfig(DataDescriptionFile dataDescriptionFile)
        {
            SensorBlockInfo info = dataDescriptionFile.FindSensorBlockInfoFromParamId(PressureConfig.AbsolutePressureParamId, DefaultSerialNumber, "Pressure");

            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton("3187", "Pressure Sensor", info.SerialNumber,
                                                                    info.Description, true, ENodeType.WaterPressure, ConfigVersion);

            // The Sensor Type property is added only for a non-empty type, as in the compass
            // builder.
            if (!String.IsNullOrEmpty(info.Type))
            {
                nodeConfig.GetConfigCategory(EConfigType.FactoryMaintenance).GetPropertyCategoryByDescr("Mandatory").Property.Add(
                    new Property(3, "Sensor Type", "VT_BSTR", "R1", info.Type));
            }
            ConfigLookupTable.Add(ERdcpSensorType.Pressure, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// Follows the same pattern again, keyed on the temperature parameter ID from the SR10
        /// section. It runs only when that section reports temperature available.
        /// </summary>
        private NodeConfig CreateTemperatureSensorNodeConfig(DataDescriptionFile dataDescriptionFile)
        {
            SensorBlockInfo info = dataDescriptionFile.FindSensorBlockInfoFromParamId(Sr10Config.TemperatureParamId, DefaultSerialNumber, "Temperature");

            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton("3621", "Temperature Sensor", info.SerialNumber,
                                                                    info.Description, true, ENodeType.WaterTemperature, ConfigVersion);
            if (!String.IsNullOrEmpty(info.Type))
            {
                nodeConfig.GetConfigCategory(EConfigType.FactoryMaintenance).GetPropertyCategoryByDescr("Mandatory").Property.Add(
                    new Property(3, "Sensor Type", "VT_BSTR", "R1", info.Type));
            }
            ConfigLookupTable.Add(ERdcpSensorType.Temperature, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// Exposes three derived outputs from the virtual sensor section as lower-cased boolean
        /// properties: water depth, salinity and speed of sound, with IDs 0 to 2. The single Output
        /// Enabled category replaces the skeleton's system configuration categories.
        /// </summary>
        private NodeConfig CreateDerivedParametersSensorNodeConfig()
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(DerivedParametersProdNo, DerivedParametersProdName, DefaultSerialNumber,
                                                                    DerivedParametersDescription, true, ENodeType.VirtualSensor, ConfigVersion);
            
            // output settings
            var depthProperty = new Property(0, "Water Depth", "VT_BOOL", "R3W3", VirtualSensorConfig.DepthAvailable.ToString().ToLowerInvariant());
            var salinityProperty = new Property(1, "Salinity", "VT_BOOL", "R3W3", VirtualSensorConfig.SalinityAvailable.ToString().ToLowerInvariant());
            var soundProperty = new Property(2, "Speed Of Sound", "VT_BOOL", "R3W3", VirtualSensorConfig.SpeedOfSoundAvailable.ToString().ToLowerInvariant());

            var outputEnabledProperties = new PropertyCategory
            {
                ID = 0,
                Descr = "Output Enabled",
                Property = new List<Property> { depthProperty, salinityProperty, soundProperty }
            };
            nodeConfig.GetConfigCategory(EConfigType.SystemConfiguration).PropertyCategory = new List<PropertyCategory> { outputEnabledProperties };

            ConfigLookupTable.Add(ERdcpSensorType.DerivedParameters, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// Builds one Common Settings category from the wave section. The sample count and water
        /// depth are typed VT_I4 and converted with ToInvString, and the AR period flag is
        /// lower-cased.
        /// </summary>
        private NodeConfig CreateWaveSensorNodeConfig()
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(WaveProdNo, WaveProdName, DefaultSerialNumber,
                                                                    WaveDescription, true, ENodeType.WaterWave, ConfigVersion);

            // output settings
            var numberOfSamplesProperty = new Property(1, "Number Of Samples", "VT_I4", "R3W3", WaveConfig.NumberOfSamplesInTimeseries.ToInvString() );
            var depthProperty = new Property(2, "Water Depth", "VT_I4", "R3W3", WaveConfig.AbsoluteWaterDepth.ToInvString() );
            // The AR period flag has ID 0 but is placed last in the list, so list order is not ID
            // order.
            var arPeriodProperty = new Property(0, "AR Period Enabled", "VT_BOOL", "R3W3", WaveConfig.ArWavePeriodAvailable.ToString().ToLowerInvariant());
            var commonSettings = new PropertyCategory
            {
                ID = 0,
                Descr = "Common Settings",
                Property = new List<Property> { numberOfSamplesProperty, depthProperty, arPeriodProperty }
            };
            nodeConfig.GetConfigCategory(EConfigType.SystemConfiguration).PropertyCategory = new List<PropertyCategory> { commonSettings };
                    

            ConfigLookupTable.Add(ERdcpSensorType.PressureBasedWave, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// Covers conductivity and channels 4 to 6 with property IDs 0 to 3. Each channel keeps the
        /// same ID in all four categories. The node is added on every call, even when no channel is
        /// available, in which case every flag is "false" and the other values are placeholders.
        /// </summary>
        private NodeConfig CreateAddOnSensorNodeConfig(DataDescriptionFile dataDescriptionFile)
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(AddOnSensorProdNo, AddOnSensorProdName, DefaultSerialNumber,
                                                                    AddOnSensorDescription, true, ENodeType.WaterGeneric, ConfigVersion);
            
            // output settings
            var conductivityProperties = CreateAddOnChannelData(dataDescriptionFile, "Conductivity", Sr10Config.ConductivityAvailable, Sr10Config.ConductivityParamId, 0);
            var chan4Properties = CreateAddOnChannelData(dataDescriptionFile, "Channel 4", Sr10Config.Channel4Available, Sr10Config.Channel4ParamId, 1);
            var chan5Properties = CreateAddOnChannelData(dataDescriptionFile, "Channel 5", Sr10Config.Channel5Available, Sr10Config.Channel5ParamId, 2);
            var chan6Properties = CreateAddOnChannelData(dataDescriptionFile, "Channel 6", Sr10Config.Channel6Available, Sr10Config.Channel6ParamId, 3);

            var outputEnabledProperties = new PropertyCategory
            {
                ID = 0,
                Descr = "Output Enabled",
                Property =
                    new List<Property> 
                    { 
                        conductivityProperties.Enabled,
                        chan4Properties.Enabled,
                        chan5Properties.Enabled,
                        chan6Properties.Enabled 
                    }
            };
            // The Output Enabled flags replace the system configuration categories. The serial
            // number, description and type categories below are appended to user maintenance
            // instead.
            nodeConfig.GetConfigCategory(EConfigType.SystemConfiguration).PropertyCategory = new List<PropertyCategory> { outputEnabledProperties };

            var serialNumberProperties = new PropertyCategory
            {
                ID = 1,
                Descr = "Sensor Serial Number",
                Property =
                    new List<Property> 
                    { 
                        conductivityProperties.SerialNumber,
                        chan4Properties.SerialNumber,
                        chan5Properties.SerialNumber,
                        chan6Properties.SerialNumber
                    }
            };

            var descriptionProperties = new PropertyCategory
            {
                ID = 2,
                Descr = "Sensor Description",
                Property =
                    new List<Property> 
                    { 
                        conductivityProperties.Description,
                        chan4Properties.Description,
                        chan5Properties.Description,
                        chan6Properties.Description
                    }
            };

            var typeProperties = new PropertyCategory
            {
                ID = 3,
                Descr = "Sensor Type",
                Property =
                    new List<Property> 
                    { 
                        conductivityProperties.SensorType,
                        chan4Properties.SensorType,
                        chan5Properties.SensorType,
                        chan6Properties.SensorType
                    }
            };

            // AddRange keeps the skeleton's user maintenance categories and adds IDs 1 to 3 after
            // them.
            nodeConfig.GetConfigCategory(EConfigType.UserMaintenance).PropertyCategory.AddRange(
                new List<PropertyCategory> { serialNumberProperties, descriptionProperties, typeProperties });
            
            ConfigLookupTable.Add(ERdcpSensorType.AddOnSensors, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// Builds the four properties for one channel, each named after the channel and sharing
        /// propertyId. An available channel is looked up by its parameter ID, passing the same
        /// defaults the placeholder uses. An unavailable channel skips the lookup entirely.
        /// </summary>
        private AddOnChannelInfo CreateAddOnChannelData(DataDescriptionFile dataDescriptionFile, string channelName, bool available, ushort paramId, int propertyId)
        {
            AddOnChannelInfo info = new AddOnChannelInfo();
            SensorBlockInfo sensorInfo;
            if (available)
            {
                sensorInfo = dataDescriptionFile.FindSensorBlockInfoFromParamId(paramId, DefaultSerialNumber, channelName, "SR10 Sensor");
            }
            else
            {
                // Placeholder data for a disabled channel. For "Channel 5" with propertyId 2, the
                // result is Enabled "false", serial "0", description "Channel 5" and type "SR10
                // Sensor".
                sensorInfo = new SensorBlockInfo
                {
                    SerialNumber = DefaultSerialNumber,
                    Description = channelName,
                    Type = "SR10 Sensor"
                };
            }
            // The enabled flag uses a different access string from the three descriptive
            // properties.
            info.Enabled = new Property(propertyId, channelName, "VT_BOOL", "R2W2", available.ToString().ToLowerInvariant());
            // The serial number is typed VT_I4 but stored as the serial string taken from the
            // sensor info.
            info.SerialNumber = new Property(propertyId, channelName, "VT_I4", "R3W3", sensorInfo.SerialNumber);
            info.Description =  new Property(propertyId, channelName, "VT_BSTR", "R3W3", sensorInfo.Description);
            info.SensorType = new Property(propertyId, channelName, "VT_BSTR", "R3W3", sensorInfo.Type);

            return info;

          }

        /// <summary>
        /// The surface cell node is a bare skeleton with the WaterCurrent node type it shares with
        /// the profiler. The two are told apart only by product identity and by their lookup keys.
        /// </summary>
        private NodeConfig CreateSurfaceCellNodeConfig()
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(SurfaceCellProdNo, SurfaceCellProdName, DefaultSerialNumber,
                                                  SurfaceCellDescription, true, ENodeType.WaterCurrent, ConfigVersion);


            ConfigLookupTable.Add(ERdcpSensorType.SurfaceCell, nodeConfig);

            return nodeConfig;
        }

        /// <summary>
        /// The profiler node is added on every call and is always last in the node list. Like the
        /// surface cell node, it carries no categories beyond its skeleton.
        /// </summary>
        private NodeConfig CreateProfileNodeConfig()
        {
            NodeConfig nodeConfig = NodeConfig.CreateConfigSkeleton(ProfileProdNo, ProfileProdName, DefaultSerialNumber,
                                                  ProfileDescription, true, ENodeType.WaterCurrent, ConfigVersion);


            ConfigLookupTable.Add(ERdcpSensorType.Profiler, nodeConfig);
            return nodeConfig;
        }
        #endregion

    }
}
