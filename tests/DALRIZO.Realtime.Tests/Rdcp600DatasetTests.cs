/*
 * Writes a sample dataset to a temporary folder, reads it back with the binary dataset reader and
 * converts each record to a device. It then checks the values and the real-time configuration
 * built from the dataset. The last device is passed through XML before it is checked. Numbers are
 * compared as invariant-culture text because point values are read back as strings.
 */
using System.Globalization;
using System.Linq;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.TestData;
using Xunit;

namespace DALRIZO.Realtime.Tests
{
    public class Rdcp600DatasetTests
    {
        /// <summary>
        /// The invariant culture gives a dot decimal separator, so the expected text does not
        /// depend on the test machine's locale.
        /// </summary>
        private static string Inv(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ReadsLinkedDatasetAndConvertsToDevicesAndConfig()
        {
            // TempFolder is disposed when the block ends, even when an assertion throws.
            using (var temp = new TempFolder())
            {
                Rdcp600TestDataset.Write(temp.Sub("Part1"));
                var dataset = new Rdcp600BinaryDataset();
                // Only Part1 is given to the reader, so a matching record count shows it also
                // reached the records behind the link.
                dataset.ReadFromRdcp600DataFolder(temp.Sub("Part1"));

                // Two data files in the first folder, one more behind the link file.
                Assert.Equal(Rdcp600TestDataset.RecordCount, dataset.NumberOfRecords);
                var devices = dataset.ConvertToRealTimeFormat();
                Assert.Equal(Rdcp600TestDataset.RecordCount, devices.Count);

                // Through XML, as the records are stored and imported.
                var last = Device.Deserialize(devices[3].Serialize());
                // Record numbers start at 1, so index 3 holds record 4.
                Assert.Equal(4, last.Data[0].RecordNumber);
                // Time is compared in UTC, so the machine's time zone does not matter.
                Assert.Equal(Rdcp600TestDataset.RecordTime(3), last.Data[0].Time.ToUniversalTime());
                Assert.Equal("0600", last.ProdNo);
                Assert.Equal(Rdcp600TestDataset.StationSerialNumber, last.SerialNo);

                // Sensors are picked by product number, and Single also fails if that number
                // appears twice.
                var temperature = last.Data[0].SensorData.Single(s => s.ProdNo == "3621");
                Assert.Equal("555", temperature.SerialNo);
                Assert.Equal(Inv(Rdcp600TestDataset.Value(3, Rdcp600TestDataset.TemperatureParamId)), temperature.Parameters.Point.Single().Value);

                var compass = last.Data[0].SensorData.Single(s => s.ProdNo == ConfigFile.CompassTiltProdNo);
                // Points are expected in the order pitch, roll, heading, which is why index 2 is
                // checked against the heading value.
                Assert.Equal(new[] { "Pitch", "Roll", "Heading" }, compass.Parameters.Point.Select(p => p.Descr));
                Assert.Equal(Inv(Rdcp600TestDataset.Value(3, Rdcp600TestDataset.HeadingParamId)), compass.Parameters.Point[2].Value);

                // Speed-only profile: one column of two cells; speed, direction and vertical speed per cell.
                var column = last.Data[0].SensorData.Single(s => s.ProdNo == ConfigFile.ProfileProdNo).Parameters.Profile.Single().Column.Single();
                Assert.Equal(Rdcp600TestDataset.ProfileCellCount, column.Cell.Count);
                // With three parameter ids per cell, cell 0 uses ProfileParamId +0 to +2 and cell
                // 1 uses +3 to +5, so Point[2] of Cell[1] is +5.
                Assert.Equal(Inv(Rdcp600TestDataset.Value(3, Rdcp600TestDataset.ProfileParamId + 5)), column.Cell[1].Point[2].Value);

                var config = dataset.ConfigFile.RealTimeConfig;
                Assert.Equal("0600-1234-2020-05-01T12:00:00Z", config.ID);
                Assert.Equal("555", config.GetNodeConfigByProdNumber("3621").SerialNo);
                Assert.Equal(Rdcp600TestDataset.Altitude, config.GetPropertyValue(ENodeType.RdcpPlatform, EConfigType.DeploymentSettings, "Site Info", "Altitude"));
                // Property 22 is looked up by id, so renumbering the Site Info properties would
                // fail here.
                Assert.Equal("Use Speed Of Sound", config.GetNodeConfigByNodeType(ENodeType.RdcpPlatform).GetConfigCategory(EConfigType.DeploymentSettings)
                    .GetPropertyCategoryByDescr("Site Info").GetPropertyById(22).Descr);
                Assert.Equal("Compass", config.GetNodeConfigByProdNumber(ConfigFile.CompassTiltProdNo)
                    .GetPropertyValue(EConfigType.FactoryMaintenance, "Mandatory", "Sensor Type"));
                // The configuration must keep its ID through an XML round trip.
                Assert.Equal(config.ID, Config.Deserialize(config.Serialize()).ID);
            }
        }
    }
}
