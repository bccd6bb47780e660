using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.BinaryXmlFormat;
using DALRIZO.DataStudio.Tests;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Model.Tests
{
    /// <summary>
    /// The test project wrapped in a DataStudioProject whose datasets are built as 002's container
    /// builds them.
    /// </summary>
    internal sealed class ModelProject : TestProject
    {
        public static readonly DateTime Start = new DateTime(2021, 3, 1, 12, 0, 0, DateTimeKind.Utc);

        public ModelProject()
        {
            Project = new DataStudioProject(Repository, (r, s) => new Dataset(r, s, this, this, this), new IPointStatisticProvider[0], this, this);
        }

        public DataStudioProject Project { get; private set; }

        /// <summary>Temperature of a record (from 0): three decimals, the second of them not zero.</summary>
        public static double Temperature(int record) { return 10.25 + record; }

        /// <summary>
        /// Writes a binary XML file with 001's writer: one sensor with a point parameter and a
        /// three-sample time series, one record a minute, and a configuration in the template.
        /// </summary>
        public string WriteBinaryXml(string name, int records)
        {
            var file = new BinaryFile();
            var template = CreateDevice(name, 0);
            template.Config = new Config
            {
                ID = "cfg", Time = Start,
                NodeConfig = new List<NodeConfig> { new NodeConfig { ID = "SN7", Descr = "Sensor node", NodeTypeID = 5, ConfigCategory = new List<ConfigCategory> {
                    new ConfigCategory { ID = 1, Descr = "User", PropertyCategory = new List<PropertyCategory> { new PropertyCategory { ID = 2, Descr = "Settings", Property = new List<Property>
                    {
                        new Property { ID = 3, Descr = "Levels", Type = "VT_R4", Format = "%.2F", Unit = "m", Value = "1.5;2.25" },
                        new Property { ID = 4, Descr = "Count", Type = "VT_I4", Format = "%d", Value = "many" },
                        new Property { ID = 5, Descr = "Mode", Type = "VT_BSTR", Value = "a;b" },
                    } } } } } } },
            };
            file.SetWriteTemplate(template);
            for (var i = 0; i < records; i++)
                file.WriteDataRecord(CreateDevice(name, i));
            var path = Path.Combine(Folder, name);
            File.WriteAllBytes(path, file.Serialize());
            return path;
        }

        /// <summary>A record of the device session named after the file, so that each file makes its own dataset.</summary>
        private static Device CreateDevice(string session, int record)
        {
            var sensor = new SensorData
            {
                ID = "SN7", Descr = "Sensor node", ProdNo = "4017", ProdName = "Temperature", SerialNo = "7", NodeTypeID = 5, NodeTypeIDSpecified = true,
                Parameters = new Parameters
                {
                    Point = new List<Parameter> { new Parameter { ID = "1", Descr = "Temperature", Type = "VT_R4", Unit = "DegC", Format = "%.3f", Value = Temperature(record).ToString(CultureInfo.InvariantCulture) } },
                    TimeSeries = new List<TimeSeries> { new TimeSeries { ID = "2", Descr = "Wave", Type = "VT_ARRAY|VT_R4", Unit = "m", NumSamples = 3, NumSamplesSpecified = true,
                        Value = string.Join(";", Enumerable.Range(0, 3).Select(i => (record + i * 0.5).ToString(CultureInfo.InvariantCulture))) } },
                },
            };
            return new Device
            {
                ID = "D1", SessionID = session, Descr = "Test device", SerialNo = "1", ProdNo = "5059", ProdName = "Test", ProtocolVer = 6.0, ProtocolVerSpecified = true,
                Time = Start.AddMinutes(record),
                Data = new List<Realtime.RTOutSchema.Data> { new Realtime.RTOutSchema.Data { SessionID = session, RecordNumber = record + 1, Time = Start.AddMinutes(record), SensorData = new List<SensorData> { sensor } } },
            };
        }

        /// <summary>Imports through DataStudioProject and waits for the datasets to be loaded.</summary>
        public Dataset Import(int records)
        {
            Project.ImportDatasets(new Data.DataImport.BinaryXmlImporter(this, this), new[] { WriteBinaryXml("data.bin", records) }, this, CancellationToken.None).WaitOrTimeOut();
            var dataset = WaitForDatasets(1).Single();
            dataset.Completed.WaitOrTimeOut();
            Task.WhenAll(dataset.Sensors.Select(s => s.Completed)).WaitOrTimeOut();
            return dataset;
        }

        public IList<Dataset> WaitForDatasets(int count)
        {
            // The repository reloads its data sessions after each import and fills them in on the
            // UI thread, where they are read.
            if (!SpinWait.SpinUntil(() => OnUiThread(() => Project.Datasets.Count) == count, UiThread.TimeOut))
                throw new TimeoutException("datasets: " + OnUiThread(() => Project.Datasets.Count));
            return OnUiThread(() => Project.Datasets.ToList());
        }

        private T OnUiThread<T>(Func<T> read)
        {
            return Task.Factory.StartNew(read, CancellationToken.None, TaskCreationOptions.None, UiTaskScheduler).ResultOrTimeOut();
        }
    }
}
