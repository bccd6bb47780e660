/*
 * Round-trips a Seaguard binary dataset. Record builds in-memory Device objects and
 * SeaguardBinaryDataset writes them to a folder. A node configuration file is placed beside the
 * data, and a second dataset reads the folder and converts it back to Device objects. The checks
 * show which values survive, which come from the configuration and how a missing value is marked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;
using Parameters = DALRIZO.Realtime.RTOutSchema.Parameters;
using Xunit;

namespace DALRIZO.Realtime.Tests
{
    public class SeaguardDatasetTests
    {
        private static readonly DateTime Start = new DateTime(2021, 3, 4, 5, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Record index i is timed i minutes after Start, with record number i + 1. Its temperature
        /// is 10.5 + i, its samples array is "1.5;i" and its counter is 100 + i, except at index 2,
        /// where the counter is null. Index 1 thus gives "11.5", "1.5;1" and "101".
        /// </summary>
        internal static Device Record(int index)
        {
            return new Device
            {
                ID = "SG-1", ProdNo = "5059", ProdName = "Seaguard", SerialNo = "42", SessionID = "SG-1-2021-03-04T05:00:00",
                Data = new List<Data>
                {
                    new Data
                    {
                        Time = Start.AddMinutes(index), RecordNumber = index + 1,
                        SensorData = new List<SensorData>
                        {
                            new SensorData
                            {
                                ID = "4017-11", ProdNo = "4017", SerialNo = "11", Descr = "Temperature",
                                Parameters = new Parameters
                                {
                                    // Scalar, array, scalar; the last record's counter is missing.
                                    Point = new List<RTOutSchema.Parameter>
                                    {
                                        new RTOutSchema.Parameter { ID = "0", Descr = "Temperature", Type = "VT_R8", Value = (10.5 + index).ToString(System.Globalization.CultureInfo.InvariantCulture) },
                                        new RTOutSchema.Parameter { ID = "1", Descr = "Samples", Type = "VT_ARRAY|VT_R8", Value = "1.5;" + index },
                                        new RTOutSchema.Parameter { ID = "2", Descr = "Counter", Type = "VT_I4", Value = index == 2 ? null : (100 + index).ToString() },
                                    }
                                }
                            },
                            new SensorData
                            {
                                ID = "4830-12", ProdNo = "4830", SerialNo = "12", Descr = "Oxygen",
                                // A sensor with a time series and no points.
                                Parameters = new Parameters
                                {
                                    TimeSeries = new List<TimeSeries>
                                    {
                                        new TimeSeries { ID = "0", Descr = "O2", Type = "VT_ARRAY|VT_R4", Value = "250.25;251" },
                                    }
                                }
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Builds two nodes: a platform skeleton whose deployment settings hold one Location
        /// property, "Quay 3", and a temperature sensor skeleton.
        /// </summary>
        private static Config PlatformConfig()
        {
            var platform = NodeConfig.CreateConfigSkeleton("5059", "Seaguard", "42", "Seaguard Platform", false, ENodeType.SeaguardPlatform, 1);
            platform.GetConfigCategory(EConfigType.DeploymentSettings).PropertyCategory = new List<PropertyCategory>
            {
                new PropertyCategory { ID = 0, Descr = "Site Info", Property = new List<Property> { new Property(0, "Location", "VT_BSTR", "R3W3", "Quay 3") } }
            };
            var sensor = NodeConfig.CreateConfigSkeleton("4017", "Temperature Sensor", "11", "Temperature", true, ENodeType.WaterTemperature, 1);
            // The sensor is listed ahead of the platform.
            return new Config { ID = "cfg", NodeConfig = new List<NodeConfig> { sensor, platform } };
        }

        [Fact]
        public void WritesDatasetFromDevicesAndReadsItBack()
        {
            using (var temp = new TempFolder())
            {
                var written = new SeaguardBinaryDataset();
                for (int i = 0; i < 3; i++)
                {
                    written.AddRecord(Record(i));
                }
                written.WriteToSeaguardDataFolder(temp.Sub("sg"));
                // A configuration beside the data names the platform (found through its node type).
                System.IO.File.WriteAllText(System.IO.Path.Combine(temp.Sub("sg"), "NodeConfiguration.xml"), PlatformConfig().Serialize());

                var read = new SeaguardBinaryDataset();
                read.ReadFromSeaguardDataFolder(temp.Sub("sg"));
                Assert.Equal(3, read.NumberOfRecords);

                var devices = read.ConvertToRealTimeFormat();
                Assert.Equal(3, devices.Count);
                // The last device is serialized and deserialized, so the assertions that follow
                // read from a copy that has been through XML.
                var last = Device.Deserialize(devices[2].Serialize());
                Assert.Equal(Start.AddMinutes(2), last.Data[0].Time);
                // The ID reads back as "5059-42", not the "SG-1" that was written. The Location
                // property returns as the single system information entry.
                Assert.Equal("5059-42", last.ID);
                Assert.Equal("5059", last.ProdNo);
                Assert.Equal("Quay 3", last.SystemInformation.Single().Value);
                var temperature = last.Data[0].SensorData[0];
                Assert.Equal("4017", temperature.ProdNo);
                // Index 2 wrote 12.5, "1.5;2" and a null counter. The null counter reads back as
                // "0" with status 68, while the other points carry 0. The sensor status is
                // expected to be 6.
                Assert.Equal(new[] { "12.5", "1.5;2", "0" }, temperature.Parameters.Point.Select(p => p.Value));
                Assert.Equal(new[] { 0, 0, 68 }, temperature.Parameters.Point.Select(p => p.StatusCode));
                Assert.Equal(6, temperature.StatusCode);
                // Record index 1 kept its counter, 100 + 1.
                Assert.Equal("101", devices[1].Data[0].SensorData[0].Parameters.Point[2].Value);
                // The oxygen sensor, which has a time series and no points, comes back with the
                // series text unchanged.
                Assert.Equal("250.25;251", last.Data[0].SensorData[1].Parameters.TimeSeries.Single().Value);
                // Converting a single record by index must give the same value as converting the
                // whole dataset.
                Assert.Equal(read.ConvertToRealTimeFormat(1).Data[0].SensorData[0].Parameters.Point[0].Value, devices[1].Data[0].SensorData[0].Parameters.Point[0].Value);
            }
        }
    }
}
