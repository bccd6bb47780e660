using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DALRIZO.BinaryXmlFormat;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Model.Tests
{
    /// <summary>
    /// A project in a temp folder, made as the shell makes it (ProjectSchemaManager, ProjectRepository)
    /// and wrapped in a DataStudioProject whose datasets are built as 002's container builds them.
    /// Records the logged task faults and warnings.
    /// </summary>
    internal sealed class ModelProject : IDisposable, IApplicationResources, IExceptionHandler, ILogger, IProgress<IDataProgress>
    {
        public static readonly DateTime Start = new DateTime(2021, 3, 1, 12, 0, 0, DateTimeKind.Utc);
        public readonly List<Exception> Errors = new List<Exception>();
        public readonly List<string> Warnings = new List<string>();
        public readonly List<string> Progress = new List<string>();

        public ModelProject()
        {
            Folder = Path.Combine(Path.GetTempPath(), "model-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            ProjectSchemaManager.InstallSchema(ProjectPath);
            Open();
        }

        private string ProjectPath { get { return Path.Combine(Folder, "project.dsproj"); } }

        /// <summary>Opens the project file as the shell opens it.</summary>
        public void Open()
        {
            ProjectSchemaManager.UpgradeSchema(ProjectPath);
            Repository = new ProjectRepository(new ProjectInfo { Name = "Test", Path = ProjectPath }, p => new DataAccess.Repository.Repository(p), this, this, this);
            Repository.Initializing.Wait();
            Project = new DataStudioProject(Repository, (r, s) => new Dataset(r, s, this, this, this), new IPointStatisticProvider[0], this, this);
        }

        public string Folder { get; private set; }
        public ProjectRepository Repository { get; private set; }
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
            Project.ImportDatasets(new Data.DataImport.BinaryXmlImporter(this, this), new[] { WriteBinaryXml("data.bin", records) }, this, CancellationToken.None).Wait();
            var dataset = WaitForDatasets(1).Single();
            dataset.Completed.Wait();
            Task.WaitAll(dataset.Sensors.Select(s => s.Completed).ToArray());
            return dataset;
        }

        public IList<Dataset> WaitForDatasets(int count)
        {
            // The repository reloads its data sessions after each import on a worker thread.
            if (!SpinWait.SpinUntil(() => Project.Datasets.Count == count, 20000))
                throw new TimeoutException("datasets: " + Project.Datasets.Count);
            return Project.Datasets.ToList();
        }

        public void Dispose()
        {
            Repository.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        public void Report(IDataProgress value) { lock (Progress) Progress.Add(value.Message); }

        #region IApplicationResources, IExceptionHandler, ILogger

        public string ProductName { get { return "Test"; } }
        public string Version { get { return "1"; } }
        public string ApplicationDataRepositoryPath { get { return null; } }
        public string DefaultProjectsFolder { get { return Folder; } }
        public string LogFilesFolder { get { return Folder; } }
        public string DefaultExportFolder { get { return Folder; } }
        public string HelpFilePath { get { return null; } }
        public TaskScheduler UiTaskScheduler { get { return TaskScheduler.Default; } }

        public void LogTaskException(params Task[] tasks)
        {
            lock (Errors) Errors.AddRange(tasks.Where(t => t.IsFaulted).Select(t => t.Exception.GetBaseException()));
        }

        public void LogTaskException<T>(params Task<T>[] tasks) { LogTaskException(tasks.Cast<Task>().ToArray()); }
        public void Handle(Exception ex, string title, string message = "") { lock (Errors) Errors.Add(ex); }
        public void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) { }
        public void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e) { }
        public void Debug(string message, params object[] args) { }
        public void Info(string message, params object[] args) { }
        public void Warning(string message, params object[] args) { lock (Warnings) Warnings.Add(message); }
        public void Error(string message, params object[] args) { }

        #endregion
    }
}
