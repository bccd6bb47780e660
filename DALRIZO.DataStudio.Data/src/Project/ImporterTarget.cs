/*
 * Import target that batches all writes of one import into a single bulk insert. BeginImport
 * borrows a repository resource from the lifetime controller and starts both a timer and the bulk
 * insert. Every query, insert and delete in between goes through that repository, so these members
 * work only between BeginImport and EndImport. EndImport commits or rolls back, logs timing and
 * the id controller's state, releases the resource and then raises ImportDone. Ids are handed out
 * by the shared ProjectNextIdController instead of by the database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using DALRIZO.DataStudio.DataAccess;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project
{
    public class ImporterTarget : IImporterTarget
    {
        private readonly ReposityLifetimeController m_ReposController;
        private Stopwatch m_ImportTimer;
        private IRepository m_Repository;
        private readonly ILogger m_Logger;
        private readonly ProjectNextIdController m_NextIdController;
        /// <summary>
        /// Wrapper holding the borrowed repository; it is disposed in EndImport to give the
        /// repository back.
        /// </summary>
        private DisposableWrappedResource<IRepository> m_Resource;

        public ImporterTarget(ReposityLifetimeController reposController, ProjectNextIdController nextIdController, ILogger logger)
        {
            m_ReposController = reposController;
            m_NextIdController = nextIdController;
            m_Logger = logger;
        }

        public event EventHandler ImportDone;

        public void BeginImport()
        {
            // The repository is borrowed for the whole import and stays held until EndImport
            // disposes the wrapper.
            m_Resource = m_ReposController.GetResource();
            m_Repository = m_Resource.DisposableResource;
            m_ImportTimer = Stopwatch.StartNew();
            m_Repository.StartBulkInsert();
        }

        public void EndImport(bool rollback)
        {
            // The bulk insert is closed before the resource is released, so the commit or rollback
            // runs on the live repository.
            m_Repository.EndBulkInsert(rollback);
            m_Logger.Debug("Import time: {0}", m_ImportTimer.Elapsed);
            m_Logger.Debug(m_NextIdController.ToString());
            // After this, any call that uses the repository fails until BeginImport is called
            // again.
            m_Repository = null;
            m_Resource.Dispose();
            // Subscribers are notified only after the repository has been released.
            InvokeImportDone();
        }

        public void InsertFromRealTimeXml(IImportSessionCache cache, Device device, Config config, ILogger logger)
        {
            // A configuration is inserted only once per cache, and only when the document carries
            // one.
            if (cache.Configuration == null && config != null)
            {
                this.InsertConfiguration(cache, config);
            }

            // Each data element becomes its own DataRecord, which persists itself and its
            // children.
            foreach (var data in device.Data)
            {
                var dataRecord = new DataRecord();
                dataRecord.PopulateAndPersist(this, cache, device, data, config, logger);
            }
        }

        public IEnumerable<long> FetchExistingRecordNumbersForDataSession(Int64 dataSessionId)
        {
            // Returns the record numbers already stored for the session, so that duplicates can be
            // detected.
            return m_Repository.Query<long>("select RecordNumber from DataRecord where DataSession_id = @0", dataSessionId);
        }

        public T SingleOrDefault<T>(string sql, params object[] args)
        {
            return m_Repository.SingleOrDefault<T>(sql, args);
        }

        public void Insert<T>(T value) where T : class
        {
            m_Repository.Insert(value);
        }

        public void Insert<T>(params object[] parameterValues) where T : class
        {
            m_Repository.Insert<T>(parameterValues);
        }

        public int GetNextId<T>()
        {
            // Ids come from the in-memory controller, so they stay consistent across many inserts
            // within one bulk insert.
            return m_NextIdController.GetNextId<T>();
        }

        public void Delete<T>(T item)
        {
            m_Repository.Delete(item);
        }

        private void InvokeImportDone()
        {
            // Copying the delegate first keeps a concurrent unsubscribe from causing a null call
            // between the check and the invoke.
            var theEvent = ImportDone;
            if (theEvent == null) return;
            theEvent(this, new EventArgs());
        }
    }
}
