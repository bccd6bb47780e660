/*
 * Exercises the project database through TestProject. It covers schema creation and the upgrade
 * from an older DatabaseVersion, the application database of settings and recent projects, and
 * tagging of records, sensor outputs and parameter values by record number or by time range. The
 * tagging tests import five or three one-minute records through the ImportTests helper. They write
 * tags through the repository's asynchronous calls and wait on each call, then read the link
 * tables back with raw SQL through Tagged. A new project already holds two tags, so the test tag
 * gets id 3, which Tagged and the expected "3" strings rely on.
 */
using System;
using System.Linq;
using System.Threading;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.Application.Model;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.DataAccess.Repository;
using DALRIZO.DataStudio.Tests;
using DALRIZO.TestData;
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

                // Closing first lets the static ExecuteNonQuery rewrite the version straight in
                // the file, so Open meets version 0 and has to bring it back to 2.
                p.Close();
                Repository.ExecuteNonQuery(p.ProjectPath, "update ProjectVersion set DatabaseVersion = 0");
                p.Open();

                Assert.Equal(2L, Convert.ToInt64(p.Scalar("select DatabaseVersion from ProjectVersion")));
                Assert.Equal("Test", p.Scalar("select ProjectName from ProjectVersion"));
                // The upgrade rewrites the single version row and keeps the project name, instead
                // of adding a second row.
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
                // Upserting the same setting name a second time changes the stored value.
                // Settings.Single here and the "," read after reopening show that no second row
                // appears.
                app.UpsetSetting(setting);
                app.AddProject(new ProjectInfo { Name = "A", Path = "a", LastAccessed = TestDevices.Start });
                app.AddProject(new ProjectInfo { Name = "B", Path = "b", LastAccessed = TestDevices.Start.AddDays(1) });
                var a = app.RecentProjects.Single(x => x.Name == "A");
                a.LastAccessed = TestDevices.Start.AddDays(2);
                app.UpdateProject(a);
                // A was moved to day 2 and B stays at day 1, so the list is newest first by
                // LastAccessed, and Last picks B for deletion.
                Assert.Equal(new[] { "A", "B" }, app.RecentProjects.Select(x => x.Name));
                app.DeleteProject(app.RecentProjects.Last());

                // Opened again: the schema is not installed twice and new ids follow the stored ones.
                var again = new ApplicationRepository(f => new Repository(f), p, p);
                again.AddProject(new ProjectInfo { Name = "C", Path = "c", LastAccessed = TestDevices.Start.AddDays(3) });
                Assert.Equal(new[] { "C", "A" }, again.RecentProjects.Select(x => x.Name));
                // A kept id 1 and the deletion freed B's id 2, so C takes 2, one past the largest
                // stored id.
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
                var sensor = repos.GetSensorSessionByDataSessionId(session.Id).ResultOrTimeOut().Single();
                var tag = new TagDefinition { TagName = "Spike", Color = 0xFF0000FF };
                repos.InsertTag(tag).WaitOrTimeOut();
                // The project's two existing tags come first, so this tag gets id 3, the id Tagged
                // filters on.
                Assert.Equal(3L, tag.Id);

                // Record numbers with a gap.
                repos.AddDataRecordTag(tag, session.Id, new long[] { 4, 2, 3 }).WaitOrTimeOut();
                repos.AddSensorTag(tag, sensor.Id, new long[] { 4, 1, 2 }).WaitOrTimeOut();
                // The numbers were given unsorted. Tagged orders them, so {4, 2, 3} reads back as
                // 2, 3, 4.
                Assert.Equal(new long[] { 2, 3, 4 }, Tagged(p, "DataRecord"));
                Assert.Equal(new long[] { 1, 2, 4 }, Tagged(p, "SensorOutput"));
                // The use count sums both link tables: three data record links plus three sensor
                // output links make 6.
                Assert.Equal(6L, repos.GetUseCount(tag).ResultOrTimeOut());

                repos.RemoveTagsByDataSession(tag, session.Id, new long[] { 4, 2 }).WaitOrTimeOut();
                // Record n is stamped n - 1 minutes after Start, so the 0.5 to 1.5 minute range
                // removes only record 2 from the sensor links and leaves 1 and 4.
                repos.RemoveTagsBySensorSession(tag, sensor.Id, TestDevices.Start.AddMinutes(0.5), TestDevices.Start.AddMinutes(1.5)).WaitOrTimeOut();
                Assert.Equal(new long[] { 3 }, Tagged(p, "DataRecord"));
                Assert.Equal(new long[] { 1, 4 }, Tagged(p, "SensorOutput"));

                // The tag cache the views read is filled with the values.
                var temperature = repos.GetParametersByDataSessionId(session.Id).ResultOrTimeOut()[0].Id;
                var values = repos.GetParameterValues(CancellationToken.None, temperature).ResultOrTimeOut();
                Assert.Equal("Spike", repos.GetDataRecordTags(values.Single(v => v.RecordNumber == 3).DataRecordId).Single().TagName);
                // This overload takes DataRecord ids from the loaded values rather than record
                // numbers, and it covers all five records.
                repos.RemoveDataRecordTag(tag, values.Select(v => v.DataRecordId).ToArray()).WaitOrTimeOut();
                Assert.Empty(Tagged(p, "DataRecord"));
                // The cached tags of record 3 are cleared as well, not only the link rows.
                Assert.Empty(repos.GetDataRecordTags(values.Single(v => v.RecordNumber == 3).DataRecordId));

                repos.AddParameterTag(tag, temperature, new long[] { 5 }).WaitOrTimeOut();
                // ParameterValueTags carries the tag ids as text, so only record 5 shows "3".
                Assert.Equal(new[] { null, null, null, null, "3" }, repos.GetParameterValuesWithTags(CancellationToken.None, temperature).ResultOrTimeOut()
                    .OrderBy(v => v.RecordNumber).Select(v => v.ParameterValueTags));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void SensorAndParameterTagsByTimeRangeMarkTheRecordsBetweenTheTimestamps()
        {
            using (var p = new TestProject())
            {
                // The Rdcp600 dataset, with several sensors, comes first, so that the Seaguard
                // dataset's sensor and parameter session ids are not its data session id.
                Rdcp600TestDataset.Write(p.Sub("Part1"));
                p.Import(new RdcpDataImporter(p, p), p.Sub("Part1"));
                var session = ImportTests.ImportSeaguard(p, 5);
                var repos = p.Repository;
                var sensor = repos.GetSensorSessionByDataSessionId(session.Id).ResultOrTimeOut().Single();
                var temperature = repos.GetParametersByDataSessionId(session.Id).ResultOrTimeOut()[0].Id;
                var tag = new TagDefinition { TagName = "Spike" };
                repos.InsertTag(tag).WaitOrTimeOut();

                // With record n at n - 1 minutes, 1.5 to 3.5 minutes holds records 3 and 4, and
                // 0.5 to 2.5 minutes holds records 2 and 3, as the two asserts below expect.
                repos.AddSensorTag(tag, sensor.Id, TestDevices.Start.AddMinutes(1.5), TestDevices.Start.AddMinutes(3.5)).WaitOrTimeOut();
                repos.AddParameterTag(tag, temperature, TestDevices.Start.AddMinutes(0.5), TestDevices.Start.AddMinutes(2.5)).WaitOrTimeOut();

                var values = repos.GetParameterValuesWithTags(CancellationToken.None, temperature).ResultOrTimeOut().OrderBy(v => v.RecordNumber).ToList();
                Assert.Equal(new[] { false, false, true, true, false }, values.Select(v => repos.GetSensorOutputTags(v.SensorOutputId).Contains(tag)));
                Assert.Equal(new[] { null, "3", "3", null, null }, values.Select(v => v.ParameterValueTags));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void AChartRangeBetweenRecordsTagsAndUntagsExactlyTheRecordsInsideIt()
        {
            using (var p = new TestProject())
            {
                var session = ImportTests.ImportSeaguard(p, 5);
                var repos = p.Repository;
                var tag = new TagDefinition { TagName = "Spike" };
                repos.InsertTag(tag).WaitOrTimeOut();
                // The chart's cursors, between records 2 and 3 and between 4 and 5, read back from its UTC X values.
                var from = DateTime.FromOADate(TestDevices.Start.AddMinutes(1.5).ToOADate());
                var to = DateTime.FromOADate(TestDevices.Start.AddMinutes(3.5).ToOADate());

                repos.AddDataRecordTag(tag, session.Id, from, to).WaitOrTimeOut();
                Assert.Equal(new long[] { 3, 4 }, Tagged(p, "DataRecord"));
                repos.RemoveTagsByDataSession(tag, session.Id, from, to).WaitOrTimeOut();
                Assert.Empty(Tagged(p, "DataRecord"));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void DeletingATagInUseLeavesNoNullTagsInTheNextLoad()
        {
            using (var p = new TestProject())
            {
                var session = ImportTests.ImportSeaguard(p, 3);
                var repos = p.Repository;
                var sensor = repos.GetSensorSessionByDataSessionId(session.Id).ResultOrTimeOut().Single();
                var temperature = repos.GetParametersByDataSessionId(session.Id).ResultOrTimeOut()[0].Id;
                var tag = new TagDefinition { TagName = "Spike" };
                repos.InsertTag(tag).WaitOrTimeOut();
                repos.AddDataRecordTag(tag, session.Id, new long[] { 1, 2, 3 }).WaitOrTimeOut();
                repos.AddSensorTag(tag, sensor.Id, new long[] { 1, 2, 3 }).WaitOrTimeOut();
                // Loading the values first fills the tag cache, so the deletion below has to clear
                // cached entries that point at the tag, not just its rows.
                repos.GetParameterValues(CancellationToken.None, temperature).WaitOrTimeOut();

                repos.DeleteTag(tag).WaitOrTimeOut();
                var values = repos.GetParameterValues(CancellationToken.None, temperature).ResultOrTimeOut();
                // Every record's combined record and sensor output tags are checked for null
                // entries left behind by the deleted tag.
                Assert.All(values, v => Assert.DoesNotContain(null, repos.GetDataRecordTags(v.DataRecordId).Concat(repos.GetSensorOutputTags(v.SensorOutputId))));
                Assert.Empty(p.Errors);
            }
        }

        /// <summary>
        /// The record numbers that carry the tag with id 3 through the given link table's subjects.
        /// </summary>
        private static long[] Tagged(TestProject p, string table)
        {
            // The link table is named TagDefinition plus the subject table and has a column of the
            // table name plus _id. For "SensorOutput" the query joins TagDefinitionSensorOutput to
            // SensorOutput and then to DataRecord through DataRecord_id. For "DataRecord" the
            // subject is the record itself, so the join is on Id. Results are sorted by record
            // number, so the assertions list the numbers in order.
            return p.Query(
                "select dr.RecordNumber from TagDefinition" + table + " t join " + table + " x on x.Id = t." + table + "_id " +
                (table == "DataRecord" ? "join DataRecord dr on dr.Id = x.Id" : "join DataRecord dr on dr.Id = x.DataRecord_id") +
                " where t.TagDefinition_id = 3 order by dr.RecordNumber");
        }
    }
}
