/*
 * Import tests for two folder formats and one failure case. Seaguard datasets are written with
 * SeaguardBinaryDataset from TestDevices records, optionally with one record given a status code
 * the status table does not define, and imported with SeaguardDataImporter; an RDCP 600 dataset is
 * written by Rdcp600TestDataset and imported with RdcpDataImporter. Each test reads the result
 * back through the repository, and the last one truncates a data file and checks that the import
 * returns no session, logs one warning and leaves every data table empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Tests;
using DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard;
using DALRIZO.TestData;
using Xunit;

namespace DALRIZO.DataStudio.Data.Tests
{
    public class ImportTests
    {
        /// <summary>Writes a Seaguard dataset folder with 007's writer and imports it.</summary>
        internal static DataSession ImportSeaguard(TestProject p, int records, int statusOfRecord = -1)
        {
            // The default statusOfRecord of -1 never equals a loop index, so then every record has
            // status 0.
            return p.Import(new SeaguardDataImporter(p, p), WriteSeaguard(p, records, statusOfRecord));
        }

        internal static string WriteSeaguard(TestProject p, int records, int statusOfRecord = -1)
        {
            var dataset = new SeaguardBinaryDataset();
            for (var i = 0; i < records; i++)
                dataset.AddRecord(TestDevices.Create(i, i == statusOfRecord ? 200 : 0));
            // A GUID in "N" form makes each folder name unique, so several datasets written in one
            // project do not collide.
            var folder = p.Sub("Seaguard" + Guid.NewGuid().ToString("N"));
            dataset.WriteToSeaguardDataFolder(folder);
            return folder;
        }

        [Fact]
        public void SeaguardFolderImportStoresRecordsValuesAndTagsAnUndefinedStatus()
        {
            using (var p = new TestProject())
            {
                // Record 2 carries the sensor status 200, a code the status table does not define.
                var session = ImportSeaguard(p, 4, 2);

                // The undefined status is neither an error nor a warning.
                Assert.Empty(p.Errors);
                Assert.Empty(p.Warnings);
                Assert.NotNull(session);
                Assert.Equal(4, p.Repository.GetRecordCountInDataSet(session.Id).ResultOrTimeOut());
                var parameters = p.Repository.GetParametersByDataSessionId(session.Id).ResultOrTimeOut();
                Assert.Equal(new[] { "Temperature", "Pressure", "Wave" }, parameters.Select(x => x.Parameter));
                var values = p.Repository.GetParameterValues(CancellationToken.None, parameters[0].Id).ResultOrTimeOut();
                // Record numbers 1 to 4 hold TestDevices.Temperature of indexes 0 to 3, compared
                // in record order.
                Assert.Equal(Enumerable.Range(0, 4).Select(TestDevices.Temperature), values.OrderBy(v => v.RecordNumber).Select(v => v.Value));

                // Stored as the Unknown status and tagged with the seeded system tag.
                var output = p.Repository.GetParameterValuesBySensorSessionId(p.Repository.GetSensorSessionByDataSessionId(session.Id).ResultOrTimeOut().Single().Id).ResultOrTimeOut()
                    .First(v => v.RecordNumber == 3);
                // The undefined code 200 of record number 3 comes back as the status element with
                // code 255.
                Assert.Equal(255, p.Repository.GetStatusElement(output.SensorOutputStatusId).Code);
                // A use count of 1 means only the one record with the undefined status was tagged.
                var all = p.Repository.Tags.Single(t => t.Id == (long)DataRecordTag.All);
                Assert.Equal(1L, p.Repository.GetUseCount(all).ResultOrTimeOut());
            }
        }

        [Fact]
        public void Rdcp600FolderImportStoresRecordsProfilesAndConfiguration()
        {
            using (var p = new TestProject())
            {
                var folder = p.Sub("Part1");
                Rdcp600TestDataset.Write(folder);

                var session = p.Import(new RdcpDataImporter(p, p), folder);

                Assert.NotNull(session);
                Assert.Empty(p.Errors);
                Assert.Equal(Rdcp600TestDataset.RecordCount, p.Repository.GetRecordCountInDataSet(session.Id).ResultOrTimeOut());
                // The temperature parameter is picked by its product number.
                var temperature = p.Repository.GetParametersByDataSessionId(session.Id).ResultOrTimeOut().Single(x => x.ProductNumber == "3621");
                var values = p.Repository.GetParameterValues(CancellationToken.None, temperature.Id).ResultOrTimeOut();
                // Dataset index 3 is record number 4; the values are compared to 3 decimal places.
                Assert.Equal(Rdcp600TestDataset.Value(3, Rdcp600TestDataset.TemperatureParamId), values.Single(v => v.RecordNumber == 4).Value, 3);
                // The test expects three cell parameter values per profile cell in every record.
                Assert.Equal(Rdcp600TestDataset.RecordCount * Rdcp600TestDataset.ProfileCellCount * 3, p.Count("CellParameterValue"));

                var device = p.Repository.GetDeviceSession(session.DeviceSession_id).ResultOrTimeOut();
                var properties = p.Repository.GetConfigurationPropertiesByDeviceSession(device).ResultOrTimeOut();
                // The configuration must include the sensor-type property with the value
                // "Compass".
                Assert.Contains(properties, c => c.ValueDescription == "Sensor Type" && c.Value == "Compass");
            }
        }

        [Fact]
        public void DamagedSeaguardFolderEndsInALoggedImportExceptionAndWritesNothing()
        {
            using (var p = new TestProject())
            {
                var folder = WriteSeaguard(p, 3);
                var dataFile = Path.Combine(folder, "DT000000.dat");
                var bytes = File.ReadAllBytes(dataFile);
                // Cutting the last 5 bytes off the first data file damages the dataset after the
                // folder was written.
                File.WriteAllBytes(dataFile, bytes.Take(bytes.Length - 5).ToArray());

                var session = p.Import(new SeaguardDataImporter(p, p), folder);

                // A failed import gives no session.
                Assert.Null(session);
                Assert.Empty(p.Errors);
                // The failure is logged as exactly one warning naming Seaguard, not as an error.
                Assert.Contains("Seaguard", Assert.Single(p.Warnings));
                // Every listed table is empty, so nothing from the partly read import is kept.
                foreach (var table in new[] { "DataSession", "DeviceSession", "DataRecord", "SensorOutput", "ParameterValue" })
                    Assert.Equal(0L, p.Count(table));
            }
        }
    }
}
