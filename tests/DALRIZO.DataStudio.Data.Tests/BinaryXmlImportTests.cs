/*
 * Writes a binary file from a configuration-carrying template and three TestDevices records, saves
 * it in a test project folder and imports it with BinaryXmlImporter. The test then reads the
 * stored session back through the repository: record count, time span, parameter list, scalar and
 * array values, and the configuration property flattened with the descriptions of the node and
 * categories above it. ImportBinary is internal static so other tests can build a binary session
 * the same way.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DALRIZO.BinaryXmlFormat;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Tests;
using DALRIZO.Realtime.RTConfigSchema;
using Xunit;

namespace DALRIZO.DataStudio.Data.Tests
{
    public class BinaryXmlImportTests
    {
        /// <summary>Writes a .bin file with 001's writer (configuration in the template) and imports it.</summary>
        internal static DataSession ImportBinary(TestProject p, int records)
        {
            var template = TestDevices.Create(0);
            // One node with one configuration category, one property category and one property, so
            // the import must yield exactly one flattened property whose descriptions come from
            // every level.
            template.Config = new Config
            {
                ID = "cfg-1", Time = TestDevices.Start,
                NodeConfig = new List<NodeConfig>
                {
                    new NodeConfig
                    {
                        ID = "SN100", Descr = "Temp sensor", NodeTypeID = 5,
                        ConfigCategory = new List<ConfigCategory>
                        {
                            new ConfigCategory
                            {
                                ID = 1, Descr = "User Settings",
                                PropertyCategory = new List<PropertyCategory>
                                {
                                    new PropertyCategory { ID = 2, Descr = "Mandatory", Property = new List<Property> { new Property { ID = 3, Descr = "Interval", Type = "VT_I4", Unit = "s", Value = "60" } } },
                                },
                            },
                        },
                    },
                },
            };
            var file = new BinaryFile();
            // The template must be registered before any record is written; each record is then a
            // fresh TestDevices device rather than a changed template.
            file.SetWriteTemplate(template);
            // Record 2's sensor reports status 17, a warning.
            for (var i = 0; i < records; i++)
                file.WriteDataRecord(TestDevices.Create(i, i == 1 ? 17 : 0));
            var path = p.Sub("data.bin");
            File.WriteAllBytes(path, file.Serialize());
            // The importer reads the written file and returns the stored session, while errors and
            // warnings are collected on p, which the test checks afterwards.
            return p.Import(new BinaryXmlImporter(p, p), path);
        }

        [Fact]
        public void BinaryXmlFileImportStoresValuesRecordCountTimePeriodAndConfiguration()
        {
            using (var p = new TestProject())
            {
                var session = ImportBinary(p, 3);

                Assert.Empty(p.Errors);
                Assert.NotNull(session);
                var repos = p.Repository;
                // Three records written give a count of 3.
                Assert.Equal(3, repos.GetRecordCountInDataSet(session.Id).ResultOrTimeOut());
                var period = repos.GetDataSetTimeperiod(session.Id).ResultOrTimeOut();
                // The test expects records one minute apart, so three records span from Start to
                // two minutes later.
                Assert.Equal(TestDevices.Start, period.Item1);
                Assert.Equal(TestDevices.Start.AddMinutes(2), period.Item2);

                var parameters = repos.GetParametersByDataSessionId(session.Id).ResultOrTimeOut();
                // The order fixes the indexes used below: 0 is Temperature and 2 is the array
                // parameter Wave.
                Assert.Equal(new[] { "Temperature", "Pressure", "Wave" }, parameters.Select(x => x.Parameter));
                // Sorted by record number because the repository's order is not relied on; the
                // three temperatures are 10, 10.5 and 11.
                Assert.Equal(new[] { 10, 10.5, 11 }, repos.GetParameterValues(CancellationToken.None, parameters[0].Id).ResultOrTimeOut().OrderBy(v => v.RecordNumber).Select(v => v.Value));
                var wave = repos.GetParameterValues(CancellationToken.None, parameters[2].Id).ResultOrTimeOut().Where(v => v.RecordNumber == 2);
                // An array parameter is stored as one value per sample with its ArrayIndex; record
                // 2's three samples are 1, 1.25 and 1.5.
                Assert.Equal(new[] { 1, 1.25, 1.5 }, wave.OrderBy(v => v.ArrayIndex).Select(v => v.Value));
                // A second query path by parameter session must give the same values as
                // GetParameterValues.
                Assert.Equal(new[] { 10, 10.5, 11 }, repos.GetParameterValuesByParameterSessionId(parameters[0].Id).ResultOrTimeOut().OrderBy(v => v.RecordNumber).Select(v => v.Value));

                // Configuration hangs off the device session, so it is reached through the data
                // session's DeviceSession_id.
                var properties = repos.GetConfigurationPropertiesByDeviceSession(repos.GetDeviceSession(session.DeviceSession_id).ResultOrTimeOut()).ResultOrTimeOut();
                // Assert.Single fails unless there is exactly one property and returns it.
                var interval = Assert.Single(properties);
                Assert.Equal("Interval", interval.ValueDescription);
                // ValueDescription and Value come from the Property, PropertyDescription from its
                // PropertyCategory and NodeDescription from the NodeConfig.
                Assert.Equal("60", interval.Value);
                Assert.Equal("Mandatory", interval.PropertyDescription);
                Assert.Equal("Temp sensor", interval.NodeDescription);
            }
        }
    }
}
