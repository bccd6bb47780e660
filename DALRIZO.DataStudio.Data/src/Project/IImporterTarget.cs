/*
 * Write side of an import. Calls are bracketed by BeginImport and EndImport, and ImportDone fires
 * when the import ends.
 */
using System;
using System.Collections.Generic;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Data.Project
{
    public interface IImporterTarget
    {
        void BeginImport();
        /// <summary>
        /// Passing true for rollback discards the bulk insert instead of keeping it.
        /// </summary>
        void EndImport(bool rollback);
        event EventHandler ImportDone;

        IEnumerable<long> FetchExistingRecordNumbersForDataSession(Int64 dataSessionId);
        T SingleOrDefault<T>(string sql, params object[] args);
        /// <summary>
        /// Converts one parsed real-time device document into rows, using the cache for lookups.
        /// </summary>
        void InsertFromRealTimeXml(IImportSessionCache cache, Device template, Config config, ILogger mLogger);

        void Insert<T>(T value) where T : class;

        void Insert<T>(params object[] parameterValues) where T : class;

        void Delete<T>(T item);

        /// <summary>
        /// Returns the next id for the table mapped by T.
        /// </summary>
        Int32 GetNextId<T>();
    }
}
