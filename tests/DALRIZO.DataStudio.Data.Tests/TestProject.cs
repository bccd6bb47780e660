using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.DataAccess.Repository;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Tests
{
    /// <summary>
    /// A project file in a fresh temp folder, created and opened the way the shell does it
    /// (InstallSchema, UpgradeSchema, ProjectRepository), with recording logger and handler.
    /// </summary>
    internal sealed class TestProject : IDisposable, IApplicationResources, IExceptionHandler, ILogger
    {
        public readonly List<Exception> Errors = new List<Exception>();
        public readonly List<string> Warnings = new List<string>();

        public TestProject()
        {
            Folder = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            ProjectPath = Path.Combine(Folder, "project.dsproj");
            ProjectSchemaManager.InstallSchema(ProjectPath);
            Open();
        }

        public string Folder { get; private set; }
        public string ProjectPath { get; private set; }
        public ProjectRepository Repository { get; private set; }

        public void Open()
        {
            ProjectSchemaManager.UpgradeSchema(ProjectPath);
            var info = new ProjectInfo { Name = "Test", Description = "Test project", Path = ProjectPath, CreatedTime = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc) };
            Repository = new ProjectRepository(info, p => new Repository(p), this, this, this);
            Repository.Initializing.Wait();
        }

        public void Close()
        {
            Repository.Dispose();
        }

        public object Scalar(string sql)
        {
            return DALRIZO.DataStudio.DataAccess.Repository.Repository.ExecuteScalarCommand(ProjectPath, sql);
        }

        public long[] Query(string sql)
        {
            using (var repos = new Repository(ProjectPath))
                return repos.Query<long>(sql).ToArray();
        }

        public long Count(string table)
        {
            return Convert.ToInt64(Scalar("select count(*) from " + table));
        }

        public DataSession Import(IDataImporter importer, string source)
        {
            return importer.ImportAsync(source, Repository.ImportTarget, CancellationToken.None, null).Result;
        }

        public string Sub(string name)
        {
            return System.IO.Path.Combine(Folder, name);
        }

        public void Dispose()
        {
            Close();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        #region IApplicationResources, IExceptionHandler, ILogger

        public string ProductName { get { return "Test"; } }
        public string Version { get { return "1"; } }
        public string ApplicationDataRepositoryPath { get { return Sub("application.db"); } }
        public string DefaultProjectsFolder { get { return Folder; } }
        public string LogFilesFolder { get { return Folder; } }
        public string DefaultExportFolder { get { return Folder; } }
        public string HelpFilePath { get { return null; } }
        public TaskScheduler UiTaskScheduler { get { return TaskScheduler.Default; } }

        public void LogTaskException(params Task[] tasks)
        {
            lock (Errors)
                Errors.AddRange(tasks.Where(t => t.IsFaulted).Select(t => (Exception)t.Exception));
        }

        public void LogTaskException<T>(params Task<T>[] tasks)
        {
            LogTaskException(tasks.Cast<Task>().ToArray());
        }

        public void Handle(Exception ex, string title, string message = "")
        {
            lock (Errors)
                Errors.Add(ex);
        }

        public void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) { }
        public void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e) { }
        public void Debug(string message, params object[] args) { }
        public void Info(string message, params object[] args) { }
        public void Warning(string message, params object[] args) { lock (Warnings) Warnings.Add(string.Format(message, args)); }
        public void Error(string message, params object[] args) { }

        #endregion
    }

    /// <summary>
    /// Device records as the instruments send them: one sensor with two points (temperature,
    /// pressure) and a three-sample time series, one record a minute.
    /// </summary>
    internal static class TestDevices
    {
        public static readonly DateTime Start = new DateTime(2020, 6, 1, 10, 0, 0, DateTimeKind.Utc);

        public static double Temperature(int record) { return 10 + record * 0.5; }

        public static Device Create(int record, int sensorStatus = 0)
        {
            var sensor = new SensorData
            {
                ID = "SN100", Descr = "Temp sensor", ProdNo = "4017", ProdName = "Temperature", SerialNo = "100",
                NodeTypeID = 5, NodeTypeIDSpecified = true, StatusCode = sensorStatus, StatusCodeSpecified = true,
                Parameters = new Parameters
                {
                    Point = new List<Parameter>
                    {
                        new Parameter { ID = "16", Descr = "Temperature", Type = "VT_R4", Unit = "DegC", Value = Inv(Temperature(record)) },
                        new Parameter { ID = "32", Descr = "Pressure", Type = "VT_R4", Unit = "kPa", Value = Inv(100 + record) },
                    },
                    TimeSeries = new List<TimeSeries>
                    {
                        new TimeSeries { ID = "48", Descr = "Wave", Type = "VT_ARRAY|VT_R4", Unit = "m", NumSamples = 3, NumSamplesSpecified = true,
                            Value = string.Join(";", Enumerable.Range(0, 3).Select(i => Inv(record + i * 0.25))) },
                    },
                },
            };
            return new Device
            {
                ID = "SG-1", SessionID = "SG-1-session", Descr = "Test device", SerialNo = "1", ProdNo = "5059", ProdName = "Test",
                ProtocolVer = 6.0, ProtocolVerSpecified = true, Time = Start.AddMinutes(record),
                Data = new List<Realtime.RTOutSchema.Data> { new Realtime.RTOutSchema.Data { SessionID = "S1", RecordNumber = record + 1, Time = Start.AddMinutes(record), SensorData = new List<SensorData> { sensor } } },
            };
        }

        public static string Inv(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
