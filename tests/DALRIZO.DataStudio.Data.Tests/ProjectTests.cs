using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.Application.Model;
using DALRIZO.DataStudio.Data.DataExport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.DataAccess.Repository;
using DALRIZO.DataStudio.Infrastructure;
using Xunit;

namespace DALRIZO.DataStudio.Data.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void NewProjectIsCreatedAndAnOlderVersionIsUpgradedWhenOpenedAgain()
        {
            using (var p = new TestProject())
            {
                Assert.Equal(2L, Convert.ToInt64(p.Scalar("select DatabaseVersion from ProjectVersion")));
                Assert.Equal(new[] { "All", "IsGood" }, p.Repository.Tags.Select(t => t.TagName));

                p.Close();
                Repository.ExecuteNonQuery(p.ProjectPath, "update ProjectVersion set DatabaseVersion = 0");
                p.Open();

                Assert.Equal(2L, Convert.ToInt64(p.Scalar("select DatabaseVersion from ProjectVersion")));
                Assert.Equal("Test", p.Scalar("select ProjectName from ProjectVersion"));
                Assert.Equal(1L, p.Count("ProjectVersion"));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void ApplicationSettingsAndRecentProjectsAreKeptInTheApplicationDatabase()
        {
            using (var p = new TestProject())
            {
                var app = new ApplicationRepository(f => new Repository(f), p, p);
                app.UpsetSetting(new Setting { Name = "export_delimiter", Value = ";" });
                var setting = app.Settings.Single();
                setting.Value = ",";
                app.UpsetSetting(setting);
                app.AddProject(new ProjectInfo { Name = "A", Path = "a", LastAccessed = TestDevices.Start });
                app.AddProject(new ProjectInfo { Name = "B", Path = "b", LastAccessed = TestDevices.Start.AddDays(1) });
                var a = app.RecentProjects.Single(x => x.Name == "A");
                a.LastAccessed = TestDevices.Start.AddDays(2);
                app.UpdateProject(a);
                Assert.Equal(new[] { "A", "B" }, app.RecentProjects.Select(x => x.Name));
                app.DeleteProject(app.RecentProjects.Last());

                // Opened again: the schema is not installed twice and new ids follow the stored ones.
                var again = new ApplicationRepository(f => new Repository(f), p, p);
                again.AddProject(new ProjectInfo { Name = "C", Path = "c", LastAccessed = TestDevices.Start.AddDays(3) });
                Assert.Equal(new[] { "C", "A" }, again.RecentProjects.Select(x => x.Name));
                Assert.Equal(new long[] { 2, 1 }, again.RecentProjects.Select(x => x.Id));
                Assert.Equal(",", again.Settings.Single().Value);
            }
        }

        [Fact]
        public void RecordsAndSensorOutputsAreTaggedAndUntaggedByTimeRangeAndRecordNumbers()
        {
            using (var p = new TestProject())
            {
                var session = ImportTests.ImportSeaguard(p, 5);
                var repos = p.Repository;
                var sensor = repos.GetSensorSessionByDataSessionId(session.Id).Result.Single();
                var tag = new TagDefinition { TagName = "Spike", Color = 0xFF0000FF };
                repos.InsertTag(tag).Wait();
                Assert.Equal(3L, tag.Id);
                Func<string, long[]> tagged = table => p.Query(
                    "select dr.RecordNumber from TagDefinition" + table + " t join " + table + " x on x.Id = t." + table + "_id " +
                    (table == "DataRecord" ? "join DataRecord dr on dr.Id = x.Id" : "join DataRecord dr on dr.Id = x.DataRecord_id") +
                    " where t.TagDefinition_id = 3 order by dr.RecordNumber");

                // A time range runs from the last record before its start to the last record before its end.
                repos.AddDataRecordTag(tag, session.Id, TestDevices.Start.AddMinutes(1.5), TestDevices.Start.AddMinutes(3.5)).Wait();
                // Record numbers with a gap.
                repos.AddSensorTag(tag, sensor.Id, new long[] { 4, 1, 2 }).Wait();
                Assert.Equal(new long[] { 2, 3, 4 }, tagged("DataRecord"));
                Assert.Equal(new long[] { 1, 2, 4 }, tagged("SensorOutput"));
                Assert.Equal(6L, repos.GetUseCount(tag).Result);

                repos.RemoveTagsByDataSession(tag, session.Id, new long[] { 4, 2 }).Wait();
                repos.RemoveTagsBySensorSession(tag, sensor.Id, TestDevices.Start.AddMinutes(0.5), TestDevices.Start.AddMinutes(1.5)).Wait();
                Assert.Equal(new long[] { 3 }, tagged("DataRecord"));
                Assert.Equal(new long[] { 4 }, tagged("SensorOutput"));

                // The tag cache the views read is filled with the values.
                var temperature = repos.GetParametersByDataSessionId(session.Id).Result[0].Id;
                var values = repos.GetParameterValues(CancellationToken.None, temperature).Result;
                Assert.Equal("Spike", repos.GetDataRecordTags(values.Single(v => v.RecordNumber == 3).DataRecordId).Single().TagName);
                repos.RemoveDataRecordTag(tag, values.Select(v => v.DataRecordId).ToArray()).Wait();
                Assert.Empty(tagged("DataRecord"));
                Assert.Empty(repos.GetDataRecordTags(values.Single(v => v.RecordNumber == 3).DataRecordId));

                repos.AddParameterTag(tag, temperature, new long[] { 5 }).Wait();
                Assert.Equal(new[] { null, null, null, null, "3" }, repos.GetParameterValuesWithTags(CancellationToken.None, temperature).Result
                    .OrderBy(v => v.RecordNumber).Select(v => v.ParameterValueTags));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void DatasetIsExportedAsCsv()
        {
            using (var p = new TestProject())
            {
                var session = BinaryXmlImportTests.ImportBinary(p, 2);
                var file = p.Sub("export.csv");

                new CsvDataExporter(new Settings()).ExportDataAsync(p.Repository.ExportSource, session, file, CancellationToken.None, null).Wait();

                var expected = string.Join(Environment.NewLine,
                    "Application;DALRIZO DataStudio",
                    "Device ID;SG-1",
                    "Device Product Number;5059",
                    "Device Serial Number;1",
                    "Device Product Name;Test",
                    "Device Description;Test device",
                    "",
                    ";;Temp sensor;;;;;;;;;;;;;",
                    ";Record Status;Sensor Status;Sensor Time Offset;Temperature;;;Pressure;;;Wave;;;;;",
                    ";;;;Status;Time Offset;Value [DegC];Status;Time Offset;Value [kPa];Status;Time Offset;Value [m];;;",
                    "06/01/2020 10:00:00;OK;OK;-;OK;-;10;OK;-;100;OK;-;0;0.25;0.5;",
                    "06/01/2020 10:01:00;OK;17;-;OK;-;10.5;OK;-;101;OK;-;1;1.25;1.5;",
                    "");
                Assert.Equal(expected, File.ReadAllText(file));
            }
        }

        [Fact]
        public void DeletingADatasetRemovesAllItsRowsAndTheProjectIsCompacted()
        {
            using (var p = new TestProject())
            {
                var session = ImportTests.ImportSeaguard(p, 200, 1);
                var repos = p.Repository;
                repos.AddDataRecordTag(new TagDefinition { Id = 2 }, session.Id, new long[] { 1, 2 }).Wait();
                SpinWait.SpinUntil(() => repos.DataSets.Count == 1, 5000);

                repos.DeleteDataSessionAsync(repos.DataSets.Single()).Wait();

                Assert.Empty(repos.DataSets);
                foreach (var table in new[] { "DataSession", "DataRecord", "SensorSession", "SensorOutput", "ParameterSession", "ParameterValue", "TagDefinitionDataRecord", "TagDefinitionSensorOutput" })
                    Assert.Equal(0L, p.Count(table));
                Assert.NotEqual(0L, Convert.ToInt64(p.Scalar("PRAGMA freelist_count")));
                repos.VacuumProject().Wait();
                Assert.Equal(0L, Convert.ToInt64(p.Scalar("PRAGMA freelist_count")));
                Assert.Empty(p.Errors);
            }
        }

        private class Settings : IDataStudioSettings
        {
            public CultureInfo ExportCulture { get { return CultureInfo.InvariantCulture; } }
            public string ExportCsvDelimiter { get { return ";"; } }
            public string ExportEmptyTimeOffsetData { get { return "-"; } }
            public string ExportStatusOkData { get { return "OK"; } }
            public FilteredGraphMode FilterdValuesGraphMode { get { return default(FilteredGraphMode); } }
            public bool ColorTagBackground { get { return false; } }
            public string LastImportFolder { get; set; }
            public string LastExportFolder { get; set; }
        }
    }
}
