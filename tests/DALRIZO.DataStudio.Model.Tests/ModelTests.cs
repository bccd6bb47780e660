/*
 * Tests the model layer on a ModelProject. It covers importing binary XML files through
 * DataStudioProject, a loaded Dataset's sensors, parameters and configuration, and tags at record,
 * sensor and parameter level. It also covers the statistic providers, CSV export and dataset
 * deletion. Imports run asynchronously and the dataset list is read on the UI thread, so tests
 * wait through WaitForDatasets and each Completed task before asserting. Written records are one
 * minute apart, and record i (from 0) has temperature 10.25 + i, which fixes the expected numbers.
 * The errors, warnings and progress messages the project collects are checked at the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DALRIZO.DataStudio.Data.DataExport;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Tests;
using Xunit;

namespace DALRIZO.DataStudio.Model.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ImportDatasetsImportsTheFilesInTurnReportingProgressAndGoesOnPastAFailedFile()
        {
            using (var p = new ModelProject())
            {
                // The missing file sits between two good ones, so the third import shows that the
                // loop goes on after a failure.
                var files = new[] { p.WriteBinaryXml("a.bin", 3), Path.Combine(p.Folder, "missing.bin"), p.WriteBinaryXml("b.bin", 4) };

                p.Project.ImportDatasets(new BinaryXmlImporter(p, p), files, p, CancellationToken.None).WaitOrTimeOut();

                Assert.Contains(p.Progress, m => m.StartsWith("File 1 of 3 - ") && m.Contains("3 record(s) imported"));
                Assert.Contains(p.Progress, m => m.StartsWith("File 2 of 3 - "));
                Assert.Contains(p.Progress, m => m.StartsWith("File 3 of 3 - ") && m.Contains("4 record(s) imported"));
                // The failure reaches the project's Errors as a single InvalidOperationException,
                // while the returned task still completes.
                Assert.IsType<InvalidOperationException>(Assert.Single(p.Errors));

                var datasets = p.WaitForDatasets(2);
                datasets.ToList().ForEach(d => d.Completed.WaitOrTimeOut());
                // Sorted so that the check does not depend on the order of the datasets.
                Assert.Equal(new[] { 3, 4 }, datasets.Select(d => d.NumberOfRecords).OrderBy(n => n));
                // Both names match the device Descr written into the two files.
                Assert.All(datasets, d => Assert.Equal("Test device", d.Name));
            }
        }

        [Fact]
        public void DatasetHoldsItsSensorParametersAndConfigurationFormattedByVariantType()
        {
            using (var p = new ModelProject())
            {
                var dataset = p.Import(2);

                var sensor = Assert.Single(dataset.Sensors);
                Assert.Equal("Sensor node", sensor.Description);
                Assert.Equal(new[] { "Temperature [DegC]", "Wave [m]" }, sensor.Parameters.Select(s => s.ToString()));
                Assert.IsType<ParameterSeries>(sensor.Parameters[0]);
                Assert.Equal(3, Assert.IsType<ParameterSeriesTimeseries>(sensor.Parameters[1]).NumberOfSamples);
                // Two records one minute apart fall on the same date, so both ends of the period
                // show the Start date.
                Assert.Equal(string.Concat(ModelProject.Start.ToShortDateString(), " - ", ModelProject.Start.ToShortDateString()), dataset.ShortPeriod);

                // A format is applied for the variant type; a value the type cannot take keeps its text and logs a warning.
                var config = dataset.ConfigurationProperties.ToDictionary(c => c.Description, c => c.Values);
                // Levels is VT_R4 with format %.2F, so "1.5;2.25" is split at ';' and each part
                // formatted as 1.50 and 2.25. Count is VT_I4 and "many" does not parse, so it
                // stays as text and causes the warning below.
                Assert.Equal(new[] { "1.50", "2.25" }, config["Levels"]);
                Assert.Equal(new[] { "many" }, config["Count"]);
                Assert.Equal(new[] { "a", "b" }, config["Mode"]);
                Assert.Contains(p.Warnings, w => w.Contains("Configuration Property Value Format Failure"));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void PointAndArraySeriesLoadTheirValuesWithTheTagsOfEachLevel()
        {
            using (var p = new ModelProject())
            {
                var dataset = p.Import(12);
                var sensor = dataset.Sensors.Single();
                var temperature = sensor.Parameters[0];
                var wave = sensor.Parameters[1];
                var tags = new[] { "Record", "Sensor", "Parameter" }.Select(n => new TagDefinition { TagName = n }).ToArray();
                foreach (var tag in tags)
                    p.Repository.InsertTag(tag).WaitOrTimeOut();

                // All three calls take record numbers: records 2 and 3 get the record tag, record
                // 3 the sensor tag, and records 3 and 4 the temperature parameter tag.
                dataset.AddTagOnRecords(tags[0], new long[] { 2, 3 }).WaitOrTimeOut();
                sensor.AddTag(tags[1], new long[] { 3 }).WaitOrTimeOut();
                temperature.AddTag(tags[2], new long[] { 3, 4 }).WaitOrTimeOut();

                // Values come in record order, so index i holds record number i + 1.
                var points = temperature.Completed.ResultOrTimeOut().Values.Cast<ParameterValueModel>().ToList();
                Assert.Equal(Enumerable.Range(0, 12).Select(ModelProject.Temperature), points.Select(v => v.Value));
                // Record 3 has temperature 12.25, shown with the parameter's %.3f format as
                // 12.250.
                Assert.Equal("12.250", points[2].ToString());
                Assert.Equal(2, temperature.MaxDigits);
                // Record 3 carries all three levels: Tags is their union, while each level's list
                // holds only its own tag.
                Assert.Equal("Parameter,Record,Sensor", Names(points[2].Tags));
                Assert.Equal("Parameter", Names(points[2].ParameterTags));
                Assert.Equal("Record", Names(points[2].RecordTags));
                Assert.Equal("Sensor", Names(points[2].SensorTags));
                Assert.Equal("Record", Names(points[1].Tags));
                Assert.Equal("Parameter", Names(points[3].Tags));
                Assert.Equal("", Names(points[0].Tags));

                var arrays = wave.Completed.ResultOrTimeOut().Values.Cast<ParameterMultiValueModel>().ToList();
                Assert.Equal(12, arrays.Count);
                Assert.Equal(new[] { 2, 2.5, 3 }, arrays[2].Values.Select(v => v.Value));
                // For record index 2 the samples are 2, 2.5 and 3, and the text shows only the
                // first and last.
                Assert.Equal("2 ... 3 ", arrays[2].ToString());
                // The wave array of record 3 has the record and sensor tags but not the tag put on
                // the temperature parameter.
                Assert.Equal("Record,Sensor", Names(arrays[2].Tags));
                Assert.Equal("", Names(arrays[3].Tags));

                temperature.RemoveTag(tags[2], new long[] { 3 }).WaitOrTimeOut();
                dataset.RemoveTagOnRecords(tags[0], new long[] { 2, 3 }).WaitOrTimeOut();

                // The dataset opened again loads the values anew.
                var again = new Dataset(p.Repository, p.Repository.DataSets.Single(), p, p, p);
                again.Completed.WaitOrTimeOut();
                again.Sensors.Single().Completed.WaitOrTimeOut();
                var reloaded = again.Sensors.Single().Parameters[0].Completed.ResultOrTimeOut().Values;
                Assert.Equal("Sensor", Names(reloaded[2].Tags));
                Assert.Equal("Parameter", Names(reloaded[3].Tags));
                Assert.Empty(p.Errors);
            }
        }

        [Fact]
        public void StatisticProvidersFoundByAssemblyScanGiveMaxMinMeanAndPopulationDeviationAndVariance()
        {
            // Values 2, 4, 4, 4, 5, 5, 7, 9 sit at record numbers 1 to 8. Max is 9, min 2 and mean
            // 40 / 8 = 5. Squared deviations sum to 32, so the population variance is 32 / 8 = 4
            // and the deviation is 2.
            var values = new double[] { 2, 4, 4, 4, 5, 5, 7, 9 }.Select((v, i) => new ParameterPointValue(ModelProject.Start.AddMinutes(i), i + 1, v)).ToList();
            // Every concrete type in the assembly that implements IPointStatisticProvider is
            // created through its parameterless constructor. ToDictionary would throw if two
            // providers shared a description.
            var providers = typeof(IPointStatisticProvider).Assembly.GetTypes()
                .Where(t => typeof(IPointStatisticProvider).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                .Select(t => (IPointStatisticProvider)Activator.CreateInstance(t));

            var results = providers.ToDictionary(s => s.Description, s => s.Calculate(values));

            Assert.Equal(new[] { "Max", "Mean", "Min", "Pop. Standard Deviation", "Pop. Variance" }, results.Keys.OrderBy(k => k));
            // Sorted by description, the values are Max 9, Mean 5, Min 2, deviation 2 and variance
            // 4. Rounding to 12 places absorbs floating-point error.
            Assert.Equal(new double[] { 9, 5, 2, 2, 4 }, results.OrderBy(r => r.Key).Select(r => Math.Round(r.Value.Value, 12)));
            // Max and Min point at the value that holds them, 9 at record 8 and 2 at the first
            // timestamp, while the variance has no record.
            Assert.Equal(8L, results["Max"].RecordNumber);
            Assert.Equal(ModelProject.Start, results["Min"].Timestamp);
            Assert.Null(results["Pop. Variance"].RecordNumber);
        }

        [Fact]
        public void ExportDatasetWritesTheCsvFileAndLogsAFailedExport()
        {
            using (var p = new ModelProject())
            {
                var dataset = p.Import(3);
                var exporter = new CsvDataExporter(new Settings());
                var file = Path.Combine(p.Folder, "export.csv");

                dataset.ExportDataset(exporter, file, p, CancellationToken.None).WaitOrTimeOut();

                var lines = File.ReadAllLines(file);
                Assert.Contains("Device Description;Test device", lines);
                // With the invariant culture and ';' from Settings, each of the temperatures
                // 10.25, 11.25 and 12.25 appears as its own field.
                Assert.Equal(3, lines.Count(l => l.Contains(";10.25;") || l.Contains(";11.25;") || l.Contains(";12.25;")));
                Assert.Contains("Exporting done", p.Progress);
                Assert.Empty(p.Errors);

                var failed = dataset.ExportDataset(exporter, Path.Combine(p.Folder, "no-such-folder", "x.csv"), p, CancellationToken.None);

                // The folder does not exist, so the export task faults and waiting on it throws
                // AggregateException.
                Assert.Throws<AggregateException>(() => failed.WaitOrTimeOut());

                // The same failure is also logged as an IOException, and it is the only error
                // after the good export.
                Assert.IsAssignableFrom<IOException>(Assert.Single(p.Errors));
            }
        }

        [Fact]
        public void DeleteDatasetRemovesTheDatasetAndItsRecords()
        {
            using (var p = new ModelProject())
            {
                var dataset = p.Import(3);
                var tag = p.Repository.Tags.Single(t => t.TagName == "IsGood");
                // Tags records and a sensor output so that the deletion also has link rows to
                // remove.
                dataset.AddTagOnRecords(tag, new long[] { 1, 2 }).WaitOrTimeOut();
                dataset.Sensors.Single().AddTag(tag, new long[] { 2 }).WaitOrTimeOut();

                p.Project.DeleteDataset(dataset).WaitOrTimeOut();

                // Waits until the dataset list read on the UI thread is empty.
                p.WaitForDatasets(0);
                // Every table from the data session down to the tag links must be empty after the
                // delete.
                foreach (var table in new[] { "DataSession", "DataRecord", "SensorSession", "SensorOutput", "ParameterSession", "ParameterValue", "TagDefinitionDataRecord", "TagDefinitionSensorOutput" })
                    Assert.Equal(0L, p.Count(table));
                Assert.Empty(p.Errors);
            }
        }

        /// <summary>The names of this test's tags (not the project's system tags) in the list, sorted.</summary>
        private static string Names(System.Collections.Generic.IEnumerable<TagDefinition> list)
        {
            return string.Join(",", list.Select(t => t.TagName).Where(n => n == "Record" || n == "Sensor" || n == "Parameter").OrderBy(n => n));
        }

        /// <summary>
        /// Fixed export settings, invariant culture and a ';' delimiter, keep the CSV content
        /// predictable. The two folders are plain settable properties.
        /// </summary>
        private class Settings : IDataStudioSettings
        {
            public CultureInfo ExportCulture { get { return CultureInfo.InvariantCulture; } }
            public string ExportCsvDelimiter { get { return ";"; } }
            public string ExportEmptyTimeOffsetData { get { return ""; } }
            public string ExportStatusOkData { get { return "OK"; } }
            public FilteredGraphMode FilterdValuesGraphMode { get { return default(FilteredGraphMode); } }
            public bool ColorTagBackground { get { return false; } }
            public string LastImportFolder { get; set; }
            public string LastExportFolder { get; set; }
        }
    }
}
