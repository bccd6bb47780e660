/*
 * Stands in for the shell around a project repository. One object serves as application resources,
 * exception handler, logger and progress sink, and records errors, warnings and progress messages
 * in public lists that the tests inspect. The constructor installs the schema in a new temp
 * project file and calls Open, which upgrades the schema and waits for the repository to
 * initialize. Close followed by Open reopens the same file. Scalar, Query and Count reach the file
 * through their own connections, outside the open repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.DataAccess.Repository;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Tests
{
    /// <summary>
    /// A project file in a fresh temp folder, created and opened the way the shell does it
    /// (InstallSchema, UpgradeSchema, ProjectRepository), with recording logger, handler and
    /// progress, and a UiTaskScheduler that is one thread, as in the program.
    /// </summary>
    internal class TestProject : IDisposable, IApplicationResources, IExceptionHandler, ILogger, IProgress<IDataProgress>
    {
        /// <summary>
        /// These lists are filled from other threads, so each add takes a lock on the list itself.
        /// </summary>
        public readonly List<Exception> Errors = new List<Exception>();
        public readonly List<string> Warnings = new List<string>();
        public readonly List<string> Progress = new List<string>();
        private readonly UiThread m_UiThread = new UiThread();

        public TestProject()
        {
            Folder = Path.Combine(Path.GetTempPath(), "dalrizo-tests-" + Guid.NewGuid().ToString("N"));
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
            // Blocks until the repository has initialized, throwing a TimeoutException after 30
            // seconds instead of hanging.
            Repository.Initializing.WaitOrTimeOut();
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
            // A separate Repository is opened on the file and disposed once the results are copied
            // into an array.
            using (var repos = new Repository(ProjectPath))
                return repos.Query<long>(sql).ToArray();
        }

        public long Count(string table)
        {
            return Convert.ToInt64(Scalar("select count(*) from " + table));
        }

        public DataSession Import(IDataImporter importer, string source)
        {
            // Runs the import into the repository's import target without cancellation and waits
            // for the session with the same time-out.
            return importer.ImportAsync(source, Repository.ImportTarget, CancellationToken.None, null).ResultOrTimeOut();
        }

        public string Sub(string name)
        {
            return System.IO.Path.Combine(Folder, name);
        }

        public void Dispose()
        {
            // The repository is closed first; then the UI thread stops taking messages.
            Close();
            m_UiThread.Dispose();
            // Collecting and running pending finalizers before the delete closes any file handle
            // that only a finalizer would release. If the folder still can't be removed, the
            // IOException is ignored.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        public void Report(IDataProgress value) { lock (Progress) Progress.Add(value.Message); }

        #region IApplicationResources, IExceptionHandler, ILogger

        public string ProductName { get { return "Test"; } }
        public string Version { get { return "1"; } }
        /// <summary>
        /// Kept inside the temp folder, so it is deleted with it.
        /// </summary>
        public string ApplicationDataRepositoryPath { get { return Sub("application.db"); } }
        public string DefaultProjectsFolder { get { return Folder; } }
        public string LogFilesFolder { get { return Folder; } }
        public string DefaultExportFolder { get { return Folder; } }
        public string HelpFilePath { get { return null; } }
        /// <summary>
        /// Tasks scheduled on this scheduler run on the single UI thread.
        /// </summary>
        public TaskScheduler UiTaskScheduler { get { return m_UiThread.Scheduler; } }

        public void LogTaskException(params Task[] tasks)
        {
            // Only a fault changes the list: the tests read it while the loads go on.
            lock (Errors)
                foreach (var task in tasks.Where(t => t.IsFaulted))
                    Errors.Add(task.Exception.GetBaseException());
        }

        public void LogTaskException<T>(params Task<T>[] tasks)
        {
            // Upcasts each task and delegates to the non-generic overload.
            LogTaskException(tasks.Cast<Task>().ToArray());
        }

        public void Handle(Exception ex, string title, string message = "")
        {
            // Title and message are ignored; only the exception is kept.
            lock (Errors)
                Errors.Add(ex);
        }

        public void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) { }
        public void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e) { }
        /// <summary>
        /// Debug, Info and Error messages are dropped; only warnings are formatted and recorded.
        /// </summary>
        public void Debug(string message, params object[] args) { }
        public void Info(string message, params object[] args) { }
        public void Warning(string message, params object[] args) { lock (Warnings) Warnings.Add(string.Format(message, args)); }
        public void Error(string message, params object[] args) { }

        #endregion
    }
}
