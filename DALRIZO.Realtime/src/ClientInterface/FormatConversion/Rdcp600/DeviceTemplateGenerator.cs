/*
 * Builds an RTOut device description for an RDCP600 instrument from a parsed configuration file
 * and a data description file. It also fills a lookup table that maps each numeric parameter ID
 * from the configuration to the RTOut parameter object created for it. CreateDeviceTemplate is the
 * single entry point. It sets the device identity from the platform record, derives session IDs
 * from the deployment time, and then builds one sensor element for each sensor type found in the
 * config lookup table, in a fixed order. Each per-sensor builder starts from that record's
 * generated template, attaches its parameters and registers them in ParameterLookupTable, which is
 * rebuilt on every call. Profile data is laid out as columns of cells, with one registered
 * parameter per measurement per cell, numbered upward from each column's initial parameter ID.
 */
using System;
using System.Collections.Generic;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// Marked non-CLS-compliant because the public ParameterLookupTable exposes ushort keys, and
    /// ushort is not a CLS-compliant type.
    /// </summary>
    [CLSCompliant(false)]
    public class DeviceTemplateGenerator
    {
        /// <summary>
        /// Supplies every sensor type's presence, availability flags and numeric parameter IDs;
        /// every builder method reads it. It is not checked for null here, so a null value first
        /// fails when CreateDeviceTemplate dereferences it.
        /// </summary>
        private readonly ConfigFile m_ConfigFile;
        /// <summary>
        /// Only its deployment time is read, to form the session IDs.
        /// </summary>
        private readonly DataDescriptionFile m_DataDescriptionFile;

        /// <summary>
        /// Maps each configured numeric parameter ID to the same Parameter instance that is placed
        /// in the device tree, so a value set through this table appears in the returned template.
        /// It is null until CreateDeviceTemplate runs and is replaced on each run. Keys must be
        /// unique across all sensors: Dictionary.Add throws ArgumentException on a duplicate key,
        /// which aborts template creation.
        /// </summary>
        public Dictionary<ushort, RTOutSchema.Parameter> ParameterLookupTable { get; private set; }


        /// <summary>
        /// Only stores the two inputs; nothing is read until CreateDeviceTemplate is called.
        /// </summary>
        public DeviceTemplateGenerator(ConfigFile configFile, DataDescriptionFile dataDescriptionFile)
        {
            this.m_ConfigFile = configFile;
            this.m_DataDescriptionFile = dataDescriptionFile;
        }

        /// <summary>
        /// Returns a newly built Device on each call and rebuilds ParameterLookupTable as a side
        /// effect. Exceptions from missing config entries or duplicate parameter IDs propagate to
        /// the caller.
        /// </summary>
        public RTOutSchema.Device CreateDeviceTemplate()
        {
            var device = new RTOutSchema.Device()
            {
                DeviceTypeSpecified = true,
                DeviceType = RTOutSchema.DeviceType.Instrument,
                ProtocolVerSpecified = true,
                ProtocolVer = RTOutSchema.Device.CurrentProtocolVersion
            };

            // Must run before the session IDs are set, because the device session ID is built by
            // concatenating device.ID, which this call assigns.
            ExtractTemplateInfoFromConfigFile(device);

            var data = new RTOutSchema.Data();

            // DeploymentTime is nullable. When it has a value, the device and data session IDs
            // share the same timestamp text.
            if (m_DataDescriptionFile.DeploymentInfoBlock.DeploymentTime != null)
            {
                // The custom format gives a timestamp to whole seconds; 'T' is not a format
                // specifier, so it is copied into the output as is. The device session ID becomes
                // "<device ID>-<timestamp>", and the data session ID is the bare timestamp, which
                // is the suffix of the device one.
                var deploymentTime = m_DataDescriptionFile.DeploymentInfoBlock.DeploymentTime.Value.ToString("yyyy-MM-ddTHH:mm:ss");
                device.SessionID = device.ID + "-" + deploymentTime;
                data.SessionID = deploymentTime;
            }
            else
            {
                // The two IDs come from separate NewGuid calls, so in this branch the device and
                // data session IDs are unrelated, unlike the timestamp branch.
                device.SessionID = Guid.NewGuid().ToString();
                data.SessionID = Guid.NewGuid().ToString();
            }

            // Besides building the elements, this call recreates ParameterLookupTable, so the
            // table only matches the template returned by the same call.
            data.SensorData = CreateSensorDataElements();

            // The device always carries exactly one Data element.
            device.Data = new List<RTOutSchema.Data>() { data };

            return device;
        }


        /// <summary>
        /// Copies identity fields from the platform record. The Platform entry is read without a
        /// ContainsKey check, unlike the sensor types, so the config must contain it. Product
        /// number, product name and serial number come from the "Mandatory" category of the factory
        /// maintenance configuration; the node description comes from the same category name under
        /// user maintenance.
        /// </summary>
        private void ExtractTemplateInfoFromConfigFile(RTOutSchema.Device deviceTemplate)
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.Platform];

            deviceTemplate.ID = configRecord.ID;

            // The results of GetConfigCategory and GetPropertyCategoryByDescr are used without
            // null checks, so each lookup must find its category.
            var mandatoryCategory = configRecord.GetConfigCategory(RTConfigSchema.EConfigType.FactoryMaintenance).GetPropertyCategoryByDescr("Mandatory");

            deviceTemplate.ProdNo = mandatoryCategory.GetPropertyValue("Product Number", null);
            deviceTemplate.ProdName = mandatoryCategory.GetPropertyValue("Product Name", null);
            deviceTemplate.SerialNo = mandatoryCategory.GetPropertyValue("Serial Number", null);

            // The variable is reused for the user maintenance category; the factory values have
            // already been copied by this point.
            mandatoryCategory = configRecord.GetConfigCategory(RTConfigSchema.EConfigType.UserMaintenance).GetPropertyCategoryByDescr("Mandatory");

            // The product name read from the factory category above is passed as the second
            // argument here. For that reason the factory properties must be read before this line.
            deviceTemplate.Descr = mandatoryCategory.GetPropertyValue("Node Description", deviceTemplate.ProdName);
        }


        /// <summary>
        /// Produces the sensor elements in a fixed order: instrument status, compass/tilt,
        /// pressure, temperature, derived parameters, wave, add-on sensors, surface cell, profiler.
        /// Each one is included only when its sensor type is a key in the config lookup table. The
        /// output list order follows this sequence, not the order of the config.
        /// </summary>
        private List<RTOutSchema.SensorData> CreateSensorDataElements()
        {
            var sensorDataElements = new List<RTOutSchema.SensorData>();

            // A fresh dictionary on every call, so entries from an earlier run never mix with the
            // new ones. A caller that kept the old table reference still sees the old entries.
            ParameterLookupTable = new Dictionary<ushort, RTOutSchema.Parameter>();

            // Each sensor type is checked separately. A config that contains none of these types
            // yields an empty list.
            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.InstrumentStatus))
            {
                sensorDataElements.Add(CreateInstrumentInfoSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.CompassTilt))
            {
                sensorDataElements.Add(CreateCompTiltSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.Pressure))
            {
                sensorDataElements.Add(CreatePressureSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.Temperature))
            {
                sensorDataElements.Add(CreateTemperatureSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.DerivedParameters))
            {
                sensorDataElements.Add(CreateDerivedParametersSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.PressureBasedWave))
            {
                sensorDataElements.Add(CreateWaveSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.AddOnSensors))
            {
                sensorDataElements.Add(CreateAddOnSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.SurfaceCell))
            {
                sensorDataElements.Add(CreateSurfaceCellSensorData());
            }

            if (m_ConfigFile.ConfigLookupTable.ContainsKey(ERdcpSensorType.Profiler))
            {
                sensorDataElements.Add(CreateProfileSensorData());
            }

            return sensorDataElements;
        }

        /// <summary>
        /// Builds the instrument status element from up to four optional parameters, each gated by
        /// its own availability flag. The string IDs are fixed per measurement, not positions in
        /// the list. For example, with only battery voltage and ping count available, Point holds
        /// IDs "1" and "2". With no flag set, Point is an empty list.
        /// </summary>
        private RTOutSchema.SensorData CreateInstrumentInfoSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.InstrumentStatus];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            // Starts as an empty list so that each optional block below can append to it.
            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>();

            // Reference is described only by type VT_I4 and has no format, unit or range. Its
            // numeric key comes from Sr10Config.
            if (m_ConfigFile.Sr10Config.ReferenceAvailable)
            {
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "0",
                    Descr = "Reference",
                    Type = "VT_I4",
                };

                // The same object is added to the table and to Point, so the table entry and the
                // template entry stay one instance.
                ParameterLookupTable.Add(m_ConfigFile.Sr10Config.ReferenceParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            // Battery voltage is declared with a range of 0 to 15 V and three decimals.
            if (m_ConfigFile.BatteryConfig.BatteryVoltageAvailable)
            {
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "1",
                    Descr = "Battery Voltage",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "V",
                    RangeMin = "0",
                    RangeMax = "15"
                };

                ParameterLookupTable.Add(m_ConfigFile.BatteryConfig.BatteryVoltageParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            // Ping count is an integer parameter declared with a range of 150 to 2400.
            if (m_ConfigFile.PingCountConfig.PingCountAvailable)
            {
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "2",
                    Descr = "Ping Count",
                    Type = "VT_I4",
                    RangeMin = "150",
                    RangeMax = "2400"
                };

                ParameterLookupTable.Add(m_ConfigFile.PingCountConfig.PingCountParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            // Pulse attenuation declares a negative-to-positive range of -55 to 5 and no unit.
            if (m_ConfigFile.PulseAttenuationConfig.PulseAttenuationAvailable)
            {
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "3",
                    Descr = "Pulse Attenuation",
                    Type = "VT_R8",
                    RangeMin = "-55",
                    RangeMax = "5"
                };

                ParameterLookupTable.Add(m_ConfigFile.PulseAttenuationConfig.PulseAttenuationParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }
            return sensorData;
        }

        /// <summary>
        /// Once the compass/tilt sensor type is present, all three parameters are always added,
        /// with no per-parameter availability flags, unlike instrument status. Their numeric keys
        /// come from CompTiltConfig.
        /// </summary>
        private RTOutSchema.SensorData CreateCompTiltSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.CompassTilt];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            var pitchParameter = new RTOutSchema.Parameter()
            {
                ID = "0",
                Descr = "Pitch",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "Deg",
                RangeMin = "-90",
                RangeMax = "90"
            };
            // Each parameter is registered as soon as it is built; the Point list is assembled
            // afterwards from the same instances.
            ParameterLookupTable.Add(m_ConfigFile.CompTiltConfig.IndexPitchParamId, pitchParameter);

            var rollParameter = new RTOutSchema.Parameter()
            {
                ID = "1",
                Descr = "Roll",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "Deg",
                RangeMin = "-90",
                RangeMax = "90"
            };
            ParameterLookupTable.Add(m_ConfigFile.CompTiltConfig.IndexRollParamId, rollParameter);

            // Heading uses unit DegM and a 0 to 360 range, while pitch and roll are limited to -90
            // to 90.
            var headingParameter = new RTOutSchema.Parameter()
            {
                ID = "2",
                Descr = "Heading",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "DegM",
                RangeMin = "0",
                RangeMax = "360"
            };
            ParameterLookupTable.Add(m_ConfigFile.CompTiltConfig.IndexHeadingParamId, headingParameter);

            // Point order is pitch, roll, heading, matching their IDs "0", "1", "2".
            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>() { pitchParameter, rollParameter, headingParameter };

            return sensorData;
        }

        /// <summary>
        /// Absolute and relative pressure are both always added when the pressure sensor type is
        /// present. Both share unit kPa and a 0 to 2000 range.
        /// </summary>
        private RTOutSchema.SensorData CreatePressureSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.Pressure];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            var parameter0 = new RTOutSchema.Parameter()
            {
                ID = "0",
                Descr = "Abs.Pressure",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "kPa",
                RangeMin = "0",
                RangeMax = "2000"
            };

            ParameterLookupTable.Add(m_ConfigFile.PressureConfig.AbsolutePressureParamId, parameter0);

            var parameter1 = new RTOutSchema.Parameter()
            {
                ID = "1",
                Descr = "Rel.Pressure",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "kPa",
                RangeMin = "0",
                RangeMax = "2000"
            };

            ParameterLookupTable.Add(m_ConfigFile.PressureConfig.RelativePressureParamId, parameter1);

            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>() { parameter0, parameter1 };

            return sensorData;
        }

        /// <summary>
        /// Adds one temperature parameter whose string ID is "3" even though it is the only point
        /// in this element. Its numeric key comes from Sr10Config, not from a temperature-specific
        /// config.
        /// </summary>
        private RTOutSchema.SensorData CreateTemperatureSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.Temperature];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            var parameter = new RTOutSchema.Parameter()
            {
                ID = "3",
                Descr = "Temperature",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "DegC",
                RangeMin = "0",
                RangeMax = "30"
            };

            // A temperature key equal to any key registered earlier in this run makes Add throw
            // and stops template creation.
            ParameterLookupTable.Add(m_ConfigFile.Sr10Config.TemperatureParamId, parameter);

            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>() { parameter };

            return sensorData;
        }

        /// <summary>
        /// Builds up to three optional derived parameters: depth, salinity and speed of sound. None
        /// of them sets RangeMin or RangeMax. IDs stay fixed per measurement, so a missing depth
        /// leaves salinity at "1".
        /// </summary>
        private RTOutSchema.SensorData CreateDerivedParametersSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.DerivedParameters];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>();

            // Each flag and numeric key is read from VirtualSensorConfig.
            if (m_ConfigFile.VirtualSensorConfig.DepthAvailable)
            {
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "0",
                    Descr = "Depth",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "m"
                };

                ParameterLookupTable.Add(m_ConfigFile.VirtualSensorConfig.DepthParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            if (m_ConfigFile.VirtualSensorConfig.SalinityAvailable)
            {
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "1",
                    Descr = "Salinity",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "ppm"
                };

                ParameterLookupTable.Add(m_ConfigFile.VirtualSensorConfig.SalinityParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            if (m_ConfigFile.VirtualSensorConfig.SpeedOfSoundAvailable)
            {
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "2",
                    Descr = "Speed Of Sound",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "m/s"
                };

                ParameterLookupTable.Add(m_ConfigFile.VirtualSensorConfig.SpeedOfSoundParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            return sensorData;
        }

        /// <summary>
        /// Builds the wave element from seven parameters that are always present, then the optional
        /// AR wave period, then sea irregularity. Every key comes from WaveConfig.
        /// </summary>
        private RTOutSchema.SensorData CreateWaveSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.PressureBasedWave];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            var significantHeight = new RTOutSchema.Parameter()
            {
                ID = "0",
                Descr = "Significant Wave Height",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "m",
                RangeMin = "0",
                RangeMax = "30"
            };

            // All wave parameters are registered one by one in the order built. Seven distinct
            // keys are required here.
            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.SignificantWaveHeightParamId, significantHeight);

            var peakPeriod = new RTOutSchema.Parameter()
            {
                ID = "1",
                Descr = "Peak Wave Period",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "s",
                RangeMin = "0",
                RangeMax = "30"
            };

            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.PeakWavePeriodParamId, peakPeriod);

            var zeroCrossingPeriod = new RTOutSchema.Parameter()
            {
                ID = "2",
                Descr = "Mean Zero Crossing",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "s",
                RangeMin = "0",
                RangeMax = "30"
            };

            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.MeanZeroCrossingParamId, zeroCrossingPeriod);

            var maxWaveHeight = new RTOutSchema.Parameter()
            {
                ID = "3",
                Descr = "Max Wave Height",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "m",
                RangeMin = "0",
                RangeMax = "30"
            };

            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.MaxWaveHeightParamId, maxWaveHeight);

            var meanWavePeriod = new RTOutSchema.Parameter()
            {
                ID = "4",
                Descr = "Mean Wave Period",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "s",
                RangeMin = "0",
                RangeMax = "30"
            };

            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.MeanWavePeriodParamId, meanWavePeriod);

            var energyWavePeriod = new RTOutSchema.Parameter()
            {
                ID = "5",
                Descr = "Energy Wave Period",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "s",
                RangeMin = "0",
                RangeMax = "30"
            };

            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.EnergyWavePeriodParamId, energyWavePeriod);

            var steepness = new RTOutSchema.Parameter()
            {
                ID = "6",
                Descr = "Wave Steepness",
                Type = "VT_R8",
                Format = "%.3f",
                Unit = "m/m",
                RangeMin = "0",
                RangeMax = "30"
            };

            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.SteepnessParamId, steepness);

            // The list is created only after the seven fixed parameters, so the optional AR period
            // and then irregularity are appended after them. With AR off the element has 8 points
            // with IDs 0 to 6 and 9; with it on, 9 points, with "8" placed before "9".
            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>() { significantHeight, peakPeriod, zeroCrossingPeriod, maxWaveHeight, meanWavePeriod, energyWavePeriod, steepness };

            //Wave period autoregression is optional!
            if (m_ConfigFile.WaveConfig.ArWavePeriodAvailable)
            {
                // AR wave period uses string ID "8" and is registered only when its flag is set,
                // so its numeric key is read only in that case.
                var waveArPeriod = new RTOutSchema.Parameter()
                {
                    ID = "8",
                    Descr = "AR Wave Period",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "s",
                    RangeMin = "0",
                    RangeMax = "30"
                };

                ParameterLookupTable.Add(m_ConfigFile.WaveConfig.ArWavePeriodParamId, waveArPeriod);

                sensorData.Parameters.Point.Add(waveArPeriod);
            }

            // Irregularity is always added, always last, and has no Unit set.
            var seaIrregularity = new RTOutSchema.Parameter()
                {
                    ID = "9",
                    Descr = "Irregularity of Sea",
                    Type = "VT_R8",
                    Format = "%.3f",
                    RangeMin = "0",
                    RangeMax = "30"
                };

            ParameterLookupTable.Add(m_ConfigFile.WaveConfig.IrregularityParamId, seaIrregularity);

            sensorData.Parameters.Point.Add(seaIrregularity);

            return sensorData;
        }

        /// <summary>
        /// Builds up to four optional add-on channels. Each channel's description text is read from
        /// the user maintenance "Sensor Description" property of the config node whose product
        /// number is "AO600". A channel-specific text such as "Conductivity" is passed as the third
        /// argument of that call.
        /// </summary>
        private RTOutSchema.SensorData CreateAddOnSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.AddOnSensors];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>();

            if (m_ConfigFile.Sr10Config.ConductivityAvailable)
            {
                // The node is looked up again for every available channel; the result of
                // GetNodeConfigByProdNumber is used without a null check.
                var configText = m_ConfigFile.RealTimeConfig.GetNodeConfigByProdNumber("AO600").GetPropertyValue(RTConfigSchema.EConfigType.UserMaintenance,
                    "Sensor Description", "Conductivity");

                // Conductivity is the only add-on channel that sets a unit (mS/cm); none of them
                // declares a range.
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "3",
                    Descr = configText,
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "mS/cm"
                };

                ParameterLookupTable.Add(m_ConfigFile.Sr10Config.ConductivityParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            if (m_ConfigFile.Sr10Config.Channel4Available)
            {
                var configText = m_ConfigFile.RealTimeConfig.GetNodeConfigByProdNumber("AO600").GetPropertyValue(RTConfigSchema.EConfigType.UserMaintenance,
                    "Sensor Description", "Channel 4");

                // Channels 4, 5 and 6 take string IDs "4" to "6" and carry only type and format
                // besides the description.
                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "4",
                    Descr = configText,
                    Type = "VT_R8",
                    Format = "%.3f"
                };

                ParameterLookupTable.Add(m_ConfigFile.Sr10Config.Channel4ParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            if (m_ConfigFile.Sr10Config.Channel5Available)
            {
                var configText = m_ConfigFile.RealTimeConfig.GetNodeConfigByProdNumber("AO600").GetPropertyValue(RTConfigSchema.EConfigType.UserMaintenance,
                    "Sensor Description", "Channel 5");

                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "5",
                    Descr = configText,
                    Type = "VT_R8",
                    Format = "%.3f"
                };

                ParameterLookupTable.Add(m_ConfigFile.Sr10Config.Channel5ParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            if (m_ConfigFile.Sr10Config.Channel6Available)
            {
                var configText = m_ConfigFile.RealTimeConfig.GetNodeConfigByProdNumber("AO600").GetPropertyValue(RTConfigSchema.EConfigType.UserMaintenance,
                    "Sensor Description", "Channel 6");

                var parameter = new RTOutSchema.Parameter()
                {
                    ID = "6",
                    Descr = configText,
                    Type = "VT_R8",
                    Format = "%.3f"
                };

                ParameterLookupTable.Add(m_ConfigFile.Sr10Config.Channel6ParamId, parameter);

                sensorData.Parameters.Point.Add(parameter);
            }

            return sensorData;
        }

        /// <summary>
        /// Builds the surface cell element from entry 0 of each profile map and of
        /// SpeedColumnParameters. CreateProfileSensorData starts its loop at entry 1, so entry 0 is
        /// used only here. Each measurement group takes consecutive numeric keys from its initial
        /// ID, with metadata matching the profile's cell attributes.
        /// </summary>
        private RTOutSchema.SensorData CreateSurfaceCellSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.SurfaceCell];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            sensorData.Parameters.Point = new List<RTOutSchema.Parameter>();

            if (m_ConfigFile.ProfileConfig.BeamSpeedProfileAvailable)
            {
                // The four beam speeds take four consecutive keys. For example, an initial ID of
                // 200 gives B1 to B4 at 200, 201, 202 and 203.
                var id = m_ConfigFile.ProfileConfig.MapBeamSpeedColumnIndexToInitialParamId[0];

                var beamSpeed1 = new RTOutSchema.Parameter()
                {
                    ID = "0",
                    Descr = "Beam Speed B1",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "cm/s",
                    RangeMin = "0",
                    RangeMax = "200"
                };

                // The id variable is advanced after each Add, so every beam keeps its own key.
                ParameterLookupTable.Add(id, beamSpeed1);

                id++;
                var beamSpeed2 = new RTOutSchema.Parameter()
                {
                    ID = "1",
                    Descr = "Beam Speed B2",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "cm/s",
                    RangeMin = "0",
                    RangeMax = "200"
                };

                ParameterLookupTable.Add(id, beamSpeed2);

                id++;
                var beamSpeed3 = new RTOutSchema.Parameter()
                {
                    ID = "2",
                    Descr = "Beam Speed B3",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "cm/s",
                    RangeMin = "0",
                    RangeMax = "200"
                };

                ParameterLookupTable.Add(id, beamSpeed3);

                id++;
                var beamSpeed4 = new RTOutSchema.Parameter()
                {
                    ID = "3",
                    Descr = "Beam Speed B4",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "cm/s",
                    RangeMin = "0",
                    RangeMax = "200"
                };

                ParameterLookupTable.Add(id, beamSpeed4);
                
                sensorData.Parameters.Point.AddRange(new List<RTOutSchema.Parameter>() { beamSpeed1, beamSpeed2, beamSpeed3, beamSpeed4 });
            }

            if (m_ConfigFile.ProfileConfig.SpeedProfileAvailable)
            {
                // The speed group takes three consecutive keys, whichever coordinate mode is
                // chosen. For an initial ID of 300, rectangular mode gives north 300, east 301 and
                // vertical 302. Polar mode gives speed 300, direction 301 and vertical 302.
                var id = m_ConfigFile.ProfileConfig.SpeedColumnParameters[0].InitialParamId;

                // Only the horizontal pair depends on this flag; vertical speed is added in both
                // cases after it.
                if (m_ConfigFile.ProfileConfig.UseRectangularCoordinates)
                {
                    var horizontalNorthSpeed = new RTOutSchema.Parameter()
                    {
                        ID = "6",
                        Descr = "Horizontal Speed North",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    ParameterLookupTable.Add(id, horizontalNorthSpeed);

                    var horizontalEastSpeed = new RTOutSchema.Parameter()
                    {
                        ID = "7",
                        Descr = "Horizontal Speed East",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    // The increment happens after the second parameter is built but before it is
                    // registered, so it lands on the second key.
                    id++;
                    ParameterLookupTable.Add(id, horizontalEastSpeed);

                    sensorData.Parameters.Point.AddRange(new List<RTOutSchema.Parameter>() { horizontalNorthSpeed, horizontalEastSpeed});
                }
                else
                {
                    var horizontalSpeed = new RTOutSchema.Parameter()
                    {
                        ID = "4",
                        Descr = "Horizontal Speed",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    ParameterLookupTable.Add(id, horizontalSpeed);

                    var horizontalDirection = new RTOutSchema.Parameter()
                    {
                        ID = "5",
                        Descr = "Horizontal Direction",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "DegM",
                        RangeMin = "0",
                        RangeMax = "360"
                    };

                    id++;
                    ParameterLookupTable.Add(id, horizontalDirection);

                    sensorData.Parameters.Point.AddRange(new List<RTOutSchema.Parameter>() { horizontalSpeed, horizontalDirection});
                }

                var verticalSpeed = new RTOutSchema.Parameter()
                {
                    ID = "8",
                    Descr = "Vertical Speed",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "cm/s",
                    RangeMin = "0",
                    RangeMax = "200"
                };

                // id has already moved to the second key, so id + 1 is the third. The cast is
                // needed because ushort plus int yields int.
                ParameterLookupTable.Add((ushort)(id + 1), verticalSpeed);

                sensorData.Parameters.Point.Add(verticalSpeed);
            }

            if (m_ConfigFile.ProfileConfig.StdDevProfileAvailable)
            {
                // Standard deviation takes a single key, the first entry of its map.
                var id = m_ConfigFile.ProfileConfig.MapStdDevColumnIndexToInitialParamId[0];

                var stdDev = new RTOutSchema.Parameter()
                {
                    ID = "9",
                    Descr = "Standard Deviation",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "cm/s",
                    RangeMin = "0",
                    RangeMax = "200"
                };

                ParameterLookupTable.Add(id, stdDev);

                sensorData.Parameters.Point.Add(stdDev);
            }

            if (m_ConfigFile.ProfileConfig.SignalStrengthProfileAvailable)
            {
                // Signal strength also takes a single key. Its unit is db(Max), and it declares no
                // range.
                var id = m_ConfigFile.ProfileConfig.MapSignalStrengthColumnIndexToInitialParamId[0];

                var signalStrength = new RTOutSchema.Parameter()
                {
                    ID = "10",
                    Descr = "Signal Strength",
                    Type = "VT_R8",
                    Format = "%.3f",
                    Unit = "db(Max)"
                };

                ParameterLookupTable.Add(id, signalStrength);

                sensorData.Parameters.Point.Add(signalStrength);
            }

            return sensorData;
        }

        /// <summary>
        /// Builds one profile ("Profile 1") made of columns. Each column describes its parameters
        /// once in CellAttributes, with full metadata, and then holds one Cell per cell index. The
        /// cells carry bare parameters with only an ID, and these per-cell instances, not the
        /// CellAttributes ones, are registered in ParameterLookupTable.
        /// </summary>
        private RTOutSchema.SensorData CreateProfileSensorData()
        {
            var configRecord = m_ConfigFile.ConfigLookupTable[ERdcpSensorType.Profiler];

            var sensorData = configRecord.GenerateSensorDataTemplate();

            var profile = new RTOutSchema.Profile()
            {
                ID = "0",
                Descr = "Profile 1",
                Column = new List<RTOutSchema.Column>()
            };

            // The profile is attached before columns are added; later additions go into the same
            // Column list.
            sensorData.Parameters.Profile = new List<RTOutSchema.Profile>() { profile };

            //Add the columns array with speed.
            for (var i = 1; i < m_ConfigFile.ProfileConfig.SpeedProfileCount; i++)
            {
                // Columns are read from entry 1 onward, because entry 0 feeds the surface cell
                // element. A SpeedProfileCount of 3 yields two columns built from entries 1 and 2.
                // A count of 1 or less yields a profile with no columns.
                var columnParameters = m_ConfigFile.ProfileConfig.SpeedColumnParameters[i];

                var cellAttributes = new RTOutSchema.CellAttributes()
                {
                    Point = new List<RTOutSchema.Parameter>()
                };

                // The column index passed is i - 1, so the profile's columns are numbered from 0
                // even though the loop starts at 1. CellCount also sets the cell loop bound below.
                var column = new RTOutSchema.Column(i - 1, columnParameters.SurfaceReferred, columnParameters.DistanceToColumn,
                    columnParameters.CellSize, (int)columnParameters.CellCount, columnParameters.CellOverlap)
                {
                    CellAttributes = cellAttributes,
                    Cell = new List<RTOutSchema.Cell>()
                };

                // These CellAttributes parameters repeat the surface cell metadata but are never
                // added to ParameterLookupTable; they only describe the cell layout of this
                // column.
                if (m_ConfigFile.ProfileConfig.BeamSpeedProfileAvailable)
                {
                    var beamSpeed = new RTOutSchema.Parameter()
                    {
                        ID = "0",
                        Descr = "Beam Speed B1",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    var beamSpeed2 = new RTOutSchema.Parameter()
                    {
                        ID = "1",
                        Descr = "Beam Speed B2",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    var beamSpeed3 = new RTOutSchema.Parameter()
                    {
                        ID = "2",
                        Descr = "Beam Speed B3",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    var beamSpeed4 = new RTOutSchema.Parameter()
                    {
                        ID = "3",
                        Descr = "Beam Speed B4",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    cellAttributes.Point.AddRange(new List<RTOutSchema.Parameter>() { beamSpeed, beamSpeed2, beamSpeed3, beamSpeed4 });
                }

                // The attribute order here, beam speeds, speed group, standard deviation, then
                // signal strength, is the same order the cells below add their points in.
                if (m_ConfigFile.ProfileConfig.SpeedProfileAvailable)
                {
                    if (m_ConfigFile.ProfileConfig.UseRectangularCoordinates)
                    {
                        var horizontalNorthSpeed = new RTOutSchema.Parameter()
                        {
                            ID = "6",
                            Descr = "Horizontal Speed North",
                            Type = "VT_R8",
                            Format = "%.3f",
                            Unit = "cm/s",
                            RangeMin = "0",
                            RangeMax = "200"
                        };

                        var horizontalEastSpeed = new RTOutSchema.Parameter()
                        {
                            ID = "7",
                            Descr = "Horizontal Speed East",
                            Type = "VT_R8",
                            Format = "%.3f",
                            Unit = "cm/s",
                            RangeMin = "0",
                            RangeMax = "200"
                        };

                        cellAttributes.Point.AddRange(new List<RTOutSchema.Parameter>() { horizontalNorthSpeed, horizontalEastSpeed});
                    }
                    else
                    {
                        var horizontalSpeed = new RTOutSchema.Parameter()
                        {
                            ID = "4",
                            Descr = "Horizontal Speed",
                            Type = "VT_R8",
                            Format = "%.3f",
                            Unit = "cm/s",
                            RangeMin = "0",
                            RangeMax = "200"
                        };

                        var horizontalDirection = new RTOutSchema.Parameter()
                        {
                            ID = "5",
                            Descr = "Horizontal Direction",
                            Type = "VT_R8",
                            Format = "%.3f",
                            Unit = "DegM",
                            RangeMin = "0",
                            RangeMax = "360"
                        };

                        cellAttributes.Point.AddRange(new List<RTOutSchema.Parameter>() { horizontalSpeed, horizontalDirection});
                    }

                    var verticalSpeed = new RTOutSchema.Parameter()
                    {
                        ID = "8",
                        Descr = "Vertical Speed",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    cellAttributes.Point.Add(verticalSpeed);
                }

                if (m_ConfigFile.ProfileConfig.StdDevProfileAvailable)
                {
                    var stdDev = new RTOutSchema.Parameter()
                    {
                        ID = "9",
                        Descr = "Standard Deviation",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "cm/s",
                        RangeMin = "0",
                        RangeMax = "200"
                    };

                    cellAttributes.Point.Add(stdDev);
                }

                if (m_ConfigFile.ProfileConfig.SignalStrengthProfileAvailable)
                {
                    var signalStrength = new RTOutSchema.Parameter()
                    {
                        ID = "10",
                        Descr = "Signal Strength",
                        Type = "VT_R8",
                        Format = "%.3f",
                        Unit = "db(Max)"
                    };

                    cellAttributes.Point.Add(signalStrength);
                }

                // Each map is read at index i only when its measurement is available; a profile
                // that is switched off may have no entries.
                var beamSpeedParamId = m_ConfigFile.ProfileConfig.BeamSpeedProfileAvailable ? m_ConfigFile.ProfileConfig.MapBeamSpeedColumnIndexToInitialParamId[i] : (ushort)0;
                // SpeedColumnParameters is read without an availability check; it is the same
                // entry that supplies the column geometry. If speed is unavailable, the value is
                // simply never used.
                var speedParamId = m_ConfigFile.ProfileConfig.SpeedColumnParameters[i].InitialParamId;
                var stdDevParamId = m_ConfigFile.ProfileConfig.StdDevProfileAvailable ? m_ConfigFile.ProfileConfig.MapStdDevColumnIndexToInitialParamId[i] : (ushort)0;
                var signalStrengthParamId = m_ConfigFile.ProfileConfig.SignalStrengthProfileAvailable ? m_ConfigFile.ProfileConfig.MapSignalStrengthColumnIndexToInitialParamId[i] : (ushort)0;

                // Keys advance across cells within a column. For an initial speed ID of 500 in
                // polar mode with two cells, cell 0 gets 500, 501, 502 and cell 1 gets 503, 504,
                // 505. Beam speed advances by four per cell, so cell j's B1 to B4 sit at start +
                // 4j to start + 4j + 3.
                for (var j = 0; j < columnParameters.CellCount; j++)
                {
                    var cell = new RTOutSchema.Cell()
                    {
                        Index = j,
                        Point = new List<RTOutSchema.Parameter>()
                    };

                    if (m_ConfigFile.ProfileConfig.BeamSpeedProfileAvailable)
                    {
                        var beamSpeed = new RTOutSchema.Parameter() { ID = "0" };
                        // The post-increment registers the current key and then advances it, so
                        // the next beam and the next cell continue from the following number.
                        ParameterLookupTable.Add(beamSpeedParamId++, beamSpeed);

                        var beamSpeed2 = new RTOutSchema.Parameter() { ID = "1" };
                        ParameterLookupTable.Add(beamSpeedParamId++, beamSpeed2);

                        var beamSpeed3 = new RTOutSchema.Parameter() { ID = "2" };
                        ParameterLookupTable.Add(beamSpeedParamId++, beamSpeed3);

                        var beamSpeed4 = new RTOutSchema.Parameter() { ID = "3" };
                        ParameterLookupTable.Add(beamSpeedParamId++, beamSpeed4);

                        cell.Point.AddRange(new List<RTOutSchema.Parameter>() { beamSpeed, beamSpeed2, beamSpeed3, beamSpeed4 });
                    }

                    if (m_ConfigFile.ProfileConfig.SpeedProfileAvailable)
                    {
                        if (m_ConfigFile.ProfileConfig.UseRectangularCoordinates)
                        {
                            // In rectangular mode the north and east components take the first two
                            // keys of the cell's speed group.
                            var horizontalNorthSpeed = new RTOutSchema.Parameter() { ID = "6" };
                            ParameterLookupTable.Add(speedParamId++, horizontalNorthSpeed);

                            var horizontalEastSpeed = new RTOutSchema.Parameter() { ID = "7" };
                            ParameterLookupTable.Add(speedParamId++, horizontalEastSpeed);

                            cell.Point.AddRange(new List<RTOutSchema.Parameter>() { horizontalNorthSpeed, horizontalEastSpeed });
                        }
                        else
                        {
                            var horizontalSpeed = new RTOutSchema.Parameter() { ID = "4" };
                            ParameterLookupTable.Add(speedParamId++, horizontalSpeed);

                            var horizontalDirection = new RTOutSchema.Parameter() { ID = "5" };
                            ParameterLookupTable.Add(speedParamId++, horizontalDirection);

                            cell.Point.AddRange(new List<RTOutSchema.Parameter>() { horizontalSpeed, horizontalDirection });
                        }

                        // Vertical speed always takes the third key of the cell's speed group,
                        // after the horizontal pair, in both coordinate modes.
                        var verticalSpeed = new RTOutSchema.Parameter() { ID = "8" };
                        ParameterLookupTable.Add(speedParamId++, verticalSpeed);

                        cell.Point.Add(verticalSpeed);
                    }

                    if (m_ConfigFile.ProfileConfig.StdDevProfileAvailable)
                    {
                        var stdDev = new RTOutSchema.Parameter() { ID = "9" };
                        // One key per cell, so cell j's standard deviation is registered at the
                        // initial ID plus j.
                        ParameterLookupTable.Add(stdDevParamId++, stdDev);

                        cell.Point.Add(stdDev);
                    }

                    if (m_ConfigFile.ProfileConfig.SignalStrengthProfileAvailable)
                    {
                        var signalStrength = new RTOutSchema.Parameter() { ID = "10" };
                        // Signal strength also advances by one per cell, keeping its keys
                        // contiguous within the column.
                        ParameterLookupTable.Add(signalStrengthParamId++, signalStrength);

                        cell.Point.Add(signalStrength);
                    }

                    // Cells are appended in index order, so a cell's position in Column.Cell
                    // equals its Index.
                    column.Cell.Add(cell);
                }

                // The column is added only after all of its cells are built and registered.
                profile.Column.Add(column);
            }

            return sensorData;
        }
    }
}
