/*
 * Gives one project database a task-based API. It loads data sessions, tag definitions and status
 * elements into in-memory collections, and reads and writes the links between tags and data
 * records, sensor outputs and parameter values. Every database call runs as a task through
 * UseRepos, which takes a repository from a lifetime controller and skips the work once the shared
 * cancellation source has been cancelled. The constructor chains the start-up work (next ids, then
 * the importer target and status elements, then data sessions, then tags) and exposes the chain as
 * Initializing. Two concurrent dictionaries cache which tag ids are linked to each data record and
 * each sensor output. The add methods update these caches in place, while several remove paths
 * clear them so UpdateTagCache can rebuild them. Results bound for the observable collections are
 * applied on the UI task scheduler.
 */
namespace DALRIZO.DataStudio.Data.Project
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using DALRIZO.DataStudio.Data.Application;
    using DALRIZO.DataStudio.Data.Project.Model;
    using DALRIZO.DataStudio.Data.Project.Model.Query;
    using DALRIZO.DataStudio.Data.Project.Query;
    using DALRIZO.DataStudio.DataAccess;
    using DALRIZO.DataStudio.Infrastructure;
    using DALRIZO.DataStudio.Utilities;
    using DALRIZO.DataStudio.Utilities.Classes;
    using DALRIZO.DataStudio.Utilities.Extensions;

    /// <summary>
    /// One instance owns the cancellation source and the repository lifetime controller for a
    /// single project path; Dispose releases the controller.
    /// </summary>
    public class ProjectRepository : IProjectRepository, ITagRepository, IStatusResolver, IDisposable
    {
        readonly ProjectInfo m_ProjectInfo;
        readonly IApplicationResources m_ApplicationResources;
        readonly IExceptionHandler m_ExceptionHandler;
        /// <summary>
        /// CancelWorkAndWait cancels this source, and its token is copied into m_CancelToken in the
        /// constructor. Nothing resets it, so after one cancel every later UseRepos call skips its
        /// action, and fetches stop reading rows.
        /// </summary>
        readonly CancellationTokenSource m_CancelAllSource = new CancellationTokenSource();
        /// <summary>
        /// Keyed by each element's Id. UpdateStatusElements only adds entries, so an element
        /// already present is never replaced or removed.
        /// </summary>
        readonly DelegateKeyedCollection<long, IStatusElement> m_StatusElements = new DelegateKeyedCollection<long, IStatusElement>(s => s.Id);

        ProjectVersion m_ProjectInformation;
        CancellationToken m_CancelToken;
        /// <summary>
        /// Built in the constructor around repositoryFactory and the project path, and shared with
        /// ImporterTarget and every ExportSource. Dispose sets it to null after disposing it.
        /// </summary>
        private ReposityLifetimeController m_UseController;
        /// <summary>
        /// Assigned inside the first UseRepos task of the constructor, so it is null until that
        /// task has run. If cancellation comes first, it stays null. SetIdProperty and
        /// DeleteDataSessionAsync depend on it, so callers should wait for Initializing before
        /// inserting.
        /// </summary>
        private ProjectNextIdController m_NextIdController;
        /// <summary>
        /// Maps a data record id to the ids of the tag definitions linked to it. Each value is a
        /// plain List&lt;long&gt; that the AddOrUpdate delegates change in place.
        /// </summary>
        private ConcurrentDictionary<long,IList<long>> m_DataRecordTags;
        /// <summary>
        /// The same mapping for sensor output ids. Parameter value links have no cache.
        /// </summary>
        private ConcurrentDictionary<long,IList<long>> m_SensorOutputTags;

        /// <summary>
        /// Row shape for the two tag cache queries: the subject's Id, plus its tag ids in one
        /// string. That string is handed unchanged to AddOrUpdateTagCache.
        /// </summary>
        private class TagDefintionConnectionId
        {
            public long Id { get; set; }
            public string TagDefintionIds { get; set; }
        }

        /// <summary>
        /// Field setup happens synchronously. The database work is chained so that each step starts
        /// only after the previous one, and each ContinueWith runs whether or not the step before
        /// it faulted.
        /// </summary>
        public ProjectRepository(ProjectInfo projectInfo, Func<string, IRepository> repositoryFactory, IApplicationResources applicationResources, IExceptionHandler exceptionHandler, ILogger logger)
        {
            m_CancelToken = m_CancelAllSource.Token;

            m_ProjectInfo = projectInfo;
            m_ApplicationResources = applicationResources;
            m_ExceptionHandler = exceptionHandler;

            // The factory is wrapped in a lambda, so the controller decides when to open a
            // repository for projectInfo.Path.
            m_UseController = new ReposityLifetimeController(() => repositoryFactory(projectInfo.Path), m_CancelToken);

            DataSets = new ObservableCollection<DataSession>();
            Tags = new ObservableCollection<TagDefinition>();
            m_DataRecordTags = new ConcurrentDictionary<long, IList<long>>();
            m_SensorOutputTags = new ConcurrentDictionary<long, IList<long>>();

            var initializing = UseRepos(repos => {
                m_NextIdController = new ProjectNextIdController();
                // Reads the current maximum id per type, so ids handed out later continue after
                // the rows already stored.
                m_NextIdController.RefreshDictionary(repos.GetMaxId);
            }).ContinueWith(t =>
                {
                    // The importer shares the lifetime controller and the next-id controller, so
                    // imported rows and rows inserted here draw from one id sequence. After each
                    // ImportDone, status elements and data sessions are reloaded, and the task
                    // returned by GetDataSets there is not awaited.
                    ImportTarget = new ImporterTarget(m_UseController, m_NextIdController, logger);
                    Observable.FromEventPattern(h => ImportTarget.ImportDone += h, h => ImportTarget.ImportDone -= h)
                        .Subscribe(_ =>
                        {
                            UpdateStatusElements();
                            GetDataSets();
                        });

                    // Runs once now as well; UpdateStatusElements blocks this continuation until
                    // the fetch is done.
                    UpdateStatusElements();
                });

            initializing = initializing.ContinueWith(t => {
                // Wait blocks this pool thread until the data sessions have been copied into
                // DataSets on the UI scheduler.
                GetDataSets().Wait();

            });

            // Initializing completes only after the tag list has been applied. A caller that waits
            // on it therefore sees Tags filled, unless the tag fetch faulted.
            Initializing = initializing.ContinueWith(
                t => GetTagList().Wait());
        }

        public Task Initializing { get; private set; }

        /// <summary>
        /// Blocks the calling thread on Fetch. A faulted fetch rethrows here, because Fetch's
        /// continuation reads Result. Only elements whose Id is not yet present are added, so a
        /// repeat call after an import picks up just the new ones.
        /// </summary>
        void UpdateStatusElements()
        {
            var elements = Fetch<StatusElement>(m_CancelToken).Result;
            var newElements = elements.Where(element => !m_StatusElements.Contains(element.Id));
            foreach (var element in newElements)
            {
                m_StatusElements.Add(element);
            }
        }

        private Task GetTagList()
        {
            // On a fault the exception is logged and Tags keeps its previous contents. Otherwise
            // Tags is cleared and refilled on the UI scheduler, so views bound to it see the
            // reset.
            return Fetch<TagDefinition>(m_CancelToken).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        m_ExceptionHandler.LogTaskException<IList<TagDefinition>>(t);
                        return;
                    }

                    if (t.IsCompleted)
                    {
                        Tags.Clear();
                        foreach (var item in t.Result)
                            Tags.Add(item);
                    }

                }, m_ApplicationResources.UiTaskScheduler);
        }

        private Task GetDataSets()
        {
            // The project version row is ensured first, because UpdateProjectInformation may
            // insert it. The first Result blocks the caller until that step has run and yields the
            // inner Fetch task. If m_CancelToken is already cancelled, the continuation is
            // cancelled and Result throws.
            return UpdateProjectInformation(m_ProjectInfo)
                .ContinueWith(t => Fetch<DataSession>(m_CancelToken), m_CancelToken)
                .Result
                .ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        m_ExceptionHandler.LogTaskException<IList<DataSession>>(t);
                        return;
                    }

                    if (t.IsCompleted)
                    {
                        // DataSets is replaced as a whole rather than merged, so removed sessions
                        // disappear from it too.
                        DataSets.Clear();

                        foreach (var item in t.Result)
                            DataSets.Add(item);
                    }

                }, m_ApplicationResources.UiTaskScheduler);
        }

        /// <summary>
        /// Cancelling is permanent for this instance: UseRepos skips every later action, and the
        /// fetch loops stop taking rows.
        /// </summary>
        public void CancelWorkAndWait(TimeSpan timeout)
        {
            m_CancelAllSource.Cancel();
        }

        public Task UpdateTag(TagDefinition tag)
        {
            // Only TagName is copied onto the instance already in Tags, which may be a different
            // object from the one passed in. The copy happens on the UI scheduler after the update
            // task.
            return Update(tag, tag.Id)
                .ContinueWithEx(t =>
                {
                    var tagDefinition = Tags.SingleOrDefault(t1 => t1.Id == tag.Id);
                    if (tagDefinition != null)
                    {
                        tagDefinition.TagName = tag.TagName;
                    }
                },
                    m_ExceptionHandler, m_CancelToken, m_ApplicationResources.UiTaskScheduler);
        }

        public Task VacuumProject()
        {
            // Runs the repository's Vacuum inside one UseRepos task, so it is skipped once the
            // instance is cancelled.
            return UseRepos(repos => repos.Vacuum());
        }

        /// <summary>
        /// The id is assigned synchronously before the insert is queued. The tag joins Tags on the
        /// UI thread once the insert has succeeded.
        /// </summary>
        public Task InsertTag(TagDefinition tag)
        {
            return InsertAndSetId(tag).ContinueWithEx(t => { if (!t.IsFaulted) Tags.Add(tag); },
                m_ExceptionHandler, m_CancelToken, m_ApplicationResources.UiTaskScheduler);
        }

        public Task DeleteTag(TagDefinition tag)
        {
            // The deleted tag's links go with it, so both caches are dropped; the next
            // UpdateTagCache rebuilds them. The tag leaves Tags only when the delete succeeded.
            return Delete(tag).ContinueWithEx(t => { m_DataRecordTags.Clear(); m_SensorOutputTags.Clear(); if (!t.IsFaulted) Tags.Remove(tag); },
                m_ExceptionHandler, m_CancelToken, m_ApplicationResources.UiTaskScheduler);
        }

        /// <summary>
        /// Reads only the cache and makes no database call. An id missing from the cache gives an
        /// empty list. A cached tag id with no match in Tags adds a null entry, and two tags in
        /// Tags with the same Id make SingleOrDefault throw.
        /// </summary>
        public IList<TagDefinition> GetDataRecordTags(long dataRecordId)
        {
            var result = new List<TagDefinition>();

            IList<long> tags;
            if (m_DataRecordTags.TryGetValue(dataRecordId, out tags))
                result.AddRange(tags.Select(id1 => Tags.SingleOrDefault(t => t.Id == id1)));

            return result;
        }

        /// <summary>
        /// Same lookup as GetDataRecordTags, but over the sensor output cache.
        /// </summary>
        public IList<TagDefinition> GetSensorOutputTags(long sensorOutputId)
        {
            var result = new List<TagDefinition>();

            IList<long> tags;
            if (m_SensorOutputTags.TryGetValue(sensorOutputId, out tags))
                result.AddRange(tags.Select(id1 => Tags.SingleOrDefault(t => t.Id == id1)));
            
            return result;
        }

        /// <summary>
        /// Both queries run on one repository resource, data records first. The dictionaries are
        /// not cleared beforehand; how an existing key is treated is up to AddOrUpdateTagCache.
        /// </summary>
        private Task UpdateTagCache(CancellationToken token)
        {
            return UseRepos(repos =>
                {
                    UpdateTagCache(repos, ProjectQueries.GetTagDefinitionDataRecord, m_DataRecordTags, token);
                    UpdateTagCache(repos, ProjectQueries.GetTagDefinitionSensorOutput, m_SensorOutputTags, token);
                });
        }

        private static void UpdateTagCache(IRepository repos, string sql, ConcurrentDictionary<long, IList<long>> cache, CancellationToken token)
        {
            // The token is checked before each row, so a cancel raises OperationCanceledException
            // inside the UseRepos task and faults it. Rows merged before that point stay in the
            // cache.
            foreach (var row in repos.Query<TagDefintionConnectionId>(sql))
            {
                token.ThrowIfCancellationRequested();
                cache.AddOrUpdateTagCache(row.Id, row.TagDefintionIds);
            }
        }

        private void AddToInternalDataRecordTagCache(IEnumerable<long> dataRecordIds, long tagDefinitonId)
        {
            AddToInternalTagCache(dataRecordIds, m_DataRecordTags, tagDefinitonId);
        }

        private void AddToInternalSensorTagCache(IEnumerable<long> sensorIds, long tagDefinitonId)
        {
            AddToInternalTagCache(sensorIds, m_SensorOutputTags, tagDefinitonId);
        }

        private static void AddToInternalTagCache(IEnumerable<long> addIds, ConcurrentDictionary<long, IList<long>> cache, long tagDefinitonId)
        {
            foreach (var tempId in addIds)
            {
                // A new key gets a one-element list. For an existing key the tag is appended only
                // if it is absent, so a list never holds the same tag id twice, even if
                // AddOrUpdate retries the delegate.
                cache.AddOrUpdate(tempId, id => new List<long> { tagDefinitonId },
                                  (id, tags) =>
                                      {
                                          if(!tags.Contains(tagDefinitonId))
                                              tags.Add(tagDefinitonId);
                                          return tags;
                                      });
            }
        }

        private void RemoveFromInternalDataRecordTagCache(IEnumerable<long> dataRecordIds, long tagDefinitonId)
        {
            RemoveFromInternalTagCache(dataRecordIds, m_DataRecordTags, tagDefinitonId);
        }

        private void RemoveFromInternalSensorTagCache(IEnumerable<long> sensorIds, long tagDefinitonId)
        {
            RemoveFromInternalTagCache(sensorIds, m_SensorOutputTags, tagDefinitonId);
        }

        private static void RemoveFromInternalTagCache(IEnumerable<long> removeIds, ConcurrentDictionary<long, IList<long>> cache, long tagId)
        {
            foreach (var tempId in removeIds)
            {
                // An absent key is added with an empty list, so a later lookup for it returns no
                // tags rather than missing the cache. A present key loses one occurrence of tagId.
                cache.AddOrUpdate(tempId, new List<long>(), (id, tags) =>
                {
                    tags.Remove(tagId);
                    return tags;
                });
            }
        }

        public Task<IList<ParameterValuesQueryResult>> GetParameterValues(CancellationToken token, long parameterSessionId)
        {
            // The tag caches are refreshed first. This continuation runs even if that refresh
            // faulted, and Result blocks a pool thread until the fetch ends.
            return this.UpdateTagCache(token).ContinueWith(t => this.Fetch<ParameterValuesQueryResult>(token, ProjectQueries.GetParameterValuesByParameterSession, parameterSessionId).Result);
        }

        public Task<IList<ParameterValuesQueryResult>> GetParameterValuesWithTags(CancellationToken token, long parameterSessionId)
        {
            // Same flow as GetParameterValues, with the query that also returns tags.
            return this.UpdateTagCache(token).ContinueWith(t => this.Fetch<ParameterValuesQueryResult>(token, ProjectQueries.GetParameterValuesByParameterSessionWithTags, parameterSessionId).Result);
        }

        public Task<IList<ValuesBySensorSessionQueryResult>> GetParameterValuesBySensorSessionId(long id)
        {
            return Fetch<ValuesBySensorSessionQueryResult>(ProjectQueries.GetValuesBySensorSession, id);
        }

        public Task<IList<DataHeaderQueryResult>> GetDataHeadersBySensorSessionId(long id)
        {
            return Fetch<DataHeaderQueryResult>(ProjectQueries.GetParameterNamesBySensorSession, id);
        }

        public Task<IList<SensorSessionsView>> GetSensorSessionByDataSessionId(long id)
        {
            return Fetch<SensorSessionsView>(ProjectQueries.GetSensorSessionViewByDataSession, id);
        }

        public Task<IList<ParametersByDataSessionIdQueryResult>> GetParametersByDataSessionId(long id)
        {
            return Fetch<ParametersByDataSessionIdQueryResult>(ProjectQueries.GetParametersByDataSessionId, id);
        }

        public Task<IList<ParameterSessionValues>> GetParameterValuesByParameterSessionId(long id)
        {
            // string.Format with no arguments returns the text unchanged, and the id is bound to
            // @0 by the repository.
            return Fetch<ParameterSessionValues>(string.Format("select * from ParameterSessionValues where ParameterSession_id = @0"), id);
        }

        public Task<DeviceSession> GetDeviceSession(long deviceSessionId)
        {
            return Single<DeviceSession>(deviceSessionId);
        }

        public Task<IList<ConfigurationPropertyQueryResult>> GetConfigurationPropertiesByDeviceSession(DeviceSession deviceSession)
        {
            // The inner Fetch asks the controller for another resource while this one is still
            // held, and its Result blocks this task until that fetch ends.
            return UseRepos(repos =>
                {
                    Configuration conf;
                    // The test is true only when Configuration_id is exactly 0. In that case the
                    // configuration is looked up by its ConfigurationId column, using the
                    // session's SessionId. Any other value, including null, is used as a primary
                    // key.
                    if (deviceSession.Configuration_id == 0 && deviceSession.Configuration_id != null)
                        conf = repos.Single<Configuration>("select * from Configuration where ConfigurationId = @0", deviceSession.SessionId);
                    else
                        conf = repos.Single<Configuration>(deviceSession.Configuration_id);

                    // No matching configuration gives an empty list rather than null.
                    if (conf == null)
                        return new List<ConfigurationPropertyQueryResult>();

                    return Fetch<ConfigurationPropertyQueryResult>(ProjectQueries.GetConfigurationByConfigurationId, conf.Id).Result;
                });
        }

        public Task<long> GetUseCount(TagDefinition tag)
        {
            return UseRepos(repos =>
                {
                    // The three link tables are counted one after another on one repository, and
                    // their sum is returned. For example, 4 data record links, 0 parameter value
                    // links and 2 sensor output links give 6.
                    var useCount = repos.Single<long>(string.Format("select count(*) from {0} where TagDefinition_id = @0", "TagDefinitionDataRecord"), tag.Id);
                    useCount += repos.Single<long>(string.Format("select count(*) from {0} where TagDefinition_id = @0", "TagDefinitionParameterValue"), tag.Id);
                    useCount += repos.Single<long>(string.Format("select count(*) from {0} where TagDefinition_id = @0", "TagDefinitionSensorOutput"), tag.Id);
                    return useCount;
                });
        }

        public Task AddDataRecordTag(TagDefinition tag, params long[] dataRecordIds)
        {
            // Each row gets its own id from the next-id controller before its insert, and the
            // cache is updated only after that insert returns. A failure midway leaves the earlier
            // rows inserted and cached.
            return UseRepos(repos =>
                {
                    foreach (var item in
                        dataRecordIds.Select(
                        id => new TagDefinitionDataRecord { DataRecord_id = id, TagDefinition_id = tag.Id }))
                    {
                        SetIdProperty(item);
                        repos.Insert(item);
                        AddToInternalDataRecordTagCache(new[] { item.DataRecord_id }, item.TagDefinition_id);
                    }
                });
        }

        public Task RemoveDataRecordTag(TagDefinition tag, params long[] dataRecordIds)
        {
            // The format text takes {0} for the tag id and {1} for each data record id. RemoveTags
            // fills these in and batches the statements.
            return RemoveTags(dataRecordIds, tag, "delete from TagDefinitionDataRecord where TagDefinition_id = {0} and DataRecord_id = {1};",
                              RemoveFromInternalDataRecordTagCache);
        }

        public Task AddDataRecordTag(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp)
        {
            // The timestamps are turned into a record number range of the data session before the
            // link rows are inserted; see GetTagSubjectIds.
            return UseRepos(repos =>
            {
                var getDataRecordIds = ProjectQueries.GetDataRecordIdsByRecordNumberQuery();
                var tagSubjectIds = GetTagSubjectIds(repos, getDataRecordIds, GetRecordNumberByTimestampAndDataSession, id, fromTimestamp, toTimestamp);

                AddDataRecordTag(repos, tag, tagSubjectIds);
            });
        }

        public Task AddDataRecordTag(TagDefinition tag, long id, IEnumerable<long> recordNumbers)
        {
            // Record numbers are grouped into ranges, so each run of consecutive numbers costs one
            // id query instead of one per number.
            return UseRepos(repos =>
                {
                    var getDataRecordIds = ProjectQueries.GetDataRecordIdsByRecordNumberQuery();
                    var tagSubjectIds = ConvertRecordNumbersToIds(repos, getDataRecordIds, id, recordNumbers);

                    AddDataRecordTag(repos, tag, tagSubjectIds);
                });
        }
        
        private void AddDataRecordTag(IRepository repos, TagDefinition tag, IEnumerable<long> ids)
        {
            // Data record links are cached, so each inserted row is added to the cache right after
            // its insert.
            Action<TagDefinitionDataRecord> itemInserted = (item) =>
                {
                    AddToInternalDataRecordTagCache(new long[] { item.DataRecord_id }, item.TagDefinition_id);
                };

            Func<long, TagDefinitionDataRecord> createItem = (i) =>
                new TagDefinitionDataRecord { DataRecord_id = i, TagDefinition_id = tag.Id };

            InsertTags(repos, itemInserted, createItem, ids);
        }

        public Task AddSensorTag(TagDefinition tag, params long[] sensorIds)
        {
            // Inserts one TagDefinitionSensorOutput row per sensor id, each with a fresh id from
            // the next-id controller.
            return UseRepos(repos =>
                {
                    foreach (var item in
                        sensorIds.Select(
                         id => new TagDefinitionSensorOutput
                                    {
                                        SensorOutput_id = id,
                                        TagDefinition_id = tag.Id
                                    }))
                    {
                        SetIdProperty(item);
                        repos.Insert(item);
                        AddToInternalSensorTagCache(sensorIds, tag.Id);
                    }
                });
        }

        public Task RemoveSensorTag(TagDefinition tag, params long[] sensorIds)
        {
            return RemoveTags(sensorIds, tag, "delete from TagDefinitionSensorOutput where TagDefinition_id = {0} and SensorOutput_id = {1};", RemoveFromInternalSensorTagCache);
        }

        private Task RemoveTags(IEnumerable<long> removeIds, TagDefinition tag, string query, Action<IEnumerable<long>, long> removeFromCacheAction)
        {
            return UseRepos(repos =>
                {
                    // Ids are handled in groups made by SplitToLists(100). Each group is sent as
                    // one batch of delete statements, and its cache entries are removed only after
                    // that batch ran. A failing batch stops the loop, and earlier batches stay
                    // deleted.
                    foreach (var list in removeIds.SplitToLists(100))
                    {
                        var tagDefinitonId = tag.Id;
                        var queries = new StringBuilder();
                        foreach (var id in list)
                        {
                            // AppendFormat writes one complete statement per id. The statement
                            // text ends in a semicolon, so the group runs as a single command
                            // string.
                            queries.AppendFormat(query, tagDefinitonId, id);
                        }

                        string sqlCommands = queries.ToString();
                        repos.ExecuteNonQuery(sqlCommands);

                        removeFromCacheAction(list, tagDefinitonId);
                    }
                });
        }

        public Task AddSensorTag(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp)
        {
            // Resolves the timestamps against the sensor session, then inserts the sensor output
            // links and updates their cache.
            return UseRepos(repos =>
            {
                var getSensorOutputIds = ProjectQueries.GetSensorOutputIdsByRecordNumberQuery();
                var tagSubjectIds = GetTagSubjectIds(repos, getSensorOutputIds, GetRecordNumberByTimestampAndSensorSession, id, fromTimestamp, toTimestamp);

                AddSensorTag(repos, tag, tagSubjectIds);
            });
        }
        public Task AddSensorTag(TagDefinition tag, long id, IEnumerable<long> recordNumbers)
        {
            // Converts the record numbers of the sensor session to sensor output ids, one query
            // per consecutive range.
            return UseRepos(repos =>
                {
                    var getSensorOutputIds = ProjectQueries.GetSensorOutputIdsByRecordNumberQuery();
                    var tagSubjectIds = ConvertRecordNumbersToIds(repos, getSensorOutputIds, id, recordNumbers);

                    AddSensorTag(repos, tag, tagSubjectIds);
                });
        }

        private static IEnumerable<long> ConvertRecordNumbersToIds(IRepository repos, string query, long id, IEnumerable<long> recordNumbers)
        {
            // Numbers are sorted before they are split into segments, so input order does not
            // matter. Each segment's Item1 and Item2 become the query's lower and upper bounds,
            // with id as the first argument.
            var recordNumberRanges = recordNumbers.OrderBy(t => t).GetContinuousSegments(t => t);
            var allIds = new List<long>();
            foreach (var recordNumberRange in recordNumberRanges)
            {
                var tagSubjectIds = repos.Query<long>(query, id, recordNumberRange.Item1, recordNumberRange.Item2);
                allIds.AddRange(tagSubjectIds);
            }
            return allIds;
        }

        public Task AddParameterTag(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp)
        {
            // Resolves the timestamps against the parameter session; parameter value links are not
            // cached.
            return UseRepos(repos =>
            {
                var getParameterValueIds = ProjectQueries.GetParameterIdsByRecordNumberQuery();
                var tagSubjectIds = GetTagSubjectIds(repos, getParameterValueIds, GetRecordNumberByTimestampAndParameterSession, id, fromTimestamp, toTimestamp);

                AddParameterTag(repos, tag, tagSubjectIds);
            });
        }

        public Task AddParameterTag(TagDefinition tag, long id, IEnumerable<long> recordNumbers)
        {
            // Converts the record numbers of the parameter session to parameter value ids and
            // inserts one link for each.
            return UseRepos(repos =>
                {
                    var getParameterValueIds = ProjectQueries.GetParameterIdsByRecordNumberQuery();
                    var tagSubjectIds = ConvertRecordNumbersToIds(repos, getParameterValueIds, id, recordNumbers);

                    AddParameterTag(repos, tag, tagSubjectIds);
                });
        }

        private void AddSensorTag(IRepository repos, TagDefinition tag, IEnumerable<long> ids)
        {
            Action<TagDefinitionSensorOutput> itemInserted = (item) =>
            {
                AddToInternalSensorTagCache(new long[] { item.SensorOutput_id }, item.TagDefinition_id);
            };

            Func<long, TagDefinitionSensorOutput> createItem = (i) =>
                new TagDefinitionSensorOutput { SensorOutput_id = i, TagDefinition_id = tag.Id };

            InsertTags(repos, itemInserted, createItem, ids);
        }

        private void AddParameterTag(IRepository repos, TagDefinition tag, IEnumerable<long> ids)
        {
            // Parameter value links have no in-memory cache, so nothing happens after each insert.
            Action<TagDefinitionParameterValue> itemInserted = (item) => { };

            Func<long, TagDefinitionParameterValue> createItem = (i) =>
                new TagDefinitionParameterValue { ParameterValue_id = i, TagDefinition_id = tag.Id };

            InsertTags(repos, itemInserted, createItem, ids);
        }

        /// <summary>
        /// The ids are enumerated lazily, so each item is created, given an id, inserted and
        /// reported before the next id is read. Rows inserted before a failure are kept.
        /// </summary>
        private void InsertTags<T>(IRepository repos, Action<T> itemInserted, Func<long, T> createItem, IEnumerable<long> ids)
        {
            try
            {
                foreach (var item in ids.Select(createItem))
                {
                    SetIdProperty(item);

                    repos.Insert(item);

                    itemInserted(item);
                }
            }
            catch (Exception)
            {
                // With a debugger attached, a failing insert stops in it first; the exception is
                // then rethrown unchanged, so the UseRepos task faults.
                if (Debugger.IsAttached)
                    Debugger.Break();
                throw;
            }
        }

        /// <summary>
        /// The range includes fromTimestamp and excludes toTimestamp. Both bounds are resolved by
        /// getRecordNumber against the session the query selects by (data, sensor or parameter
        /// session); it gives the last record before a time, so the first record of the range is
        /// the one after the record found for fromTimestamp. The to bound is -1 when no record
        /// comes before toTimestamp.
        /// </summary>
        private IEnumerable<long> GetTagSubjectIds(IRepository repos, string query, Func<IRepository, long, DateTime, long> getRecordNumber, long id, DateTime fromTimestamp,
                                  DateTime toTimestamp)
        {
            // Example: if getRecordNumber gives 41 for fromTimestamp and 57 for toTimestamp, the
            // query is asked for records 42 through 57. With no record before fromTimestamp, -1 +
            // 1 makes the lower bound 0.
            var fromRecordNumber = getRecordNumber(repos, id, fromTimestamp) + 1;
            var toRecordNumber = getRecordNumber(repos, id, toTimestamp);

            return repos.Query<long>(query, id, fromRecordNumber, toRecordNumber);
        }

        private void RemoveTagAllBindings(IRepository repos, long sessionId,
            TagDefinition tag,
            long fromRecordNumber,
            long toRecordNumber,
            string deleteDataRecordTagsQuery,
            string deleteSensorTagsQuery,
            string deleteParameterTagsQuery)
        {
            // The three deletes share the same argument order: tag id, session id, first record
            // number and last record number. Both caches are cleared afterwards, because rows were
            // removed without tracking which subjects lost the tag.
            repos.ExecuteNonQuery(deleteDataRecordTagsQuery, tag.Id, sessionId, fromRecordNumber, toRecordNumber);
            repos.ExecuteNonQuery(deleteSensorTagsQuery, tag.Id, sessionId, fromRecordNumber, toRecordNumber);
            repos.ExecuteNonQuery(deleteParameterTagsQuery, tag.Id, sessionId, fromRecordNumber, toRecordNumber);
            m_SensorOutputTags.Clear();
            m_DataRecordTags.Clear();
        }

        private static void RemoveTagBinding(IRepository repos, long sessionId,
                                TagDefinition tag, string query,
                                IEnumerable<long> recordNumbers)
        {
            // Splits the numbers into consecutive ranges the same way as
            // ConvertRecordNumbersToIds, and runs one delete per range.
            var recordNumberRanges = recordNumbers.OrderBy(t => t).GetContinuousSegments(t => t);
            foreach (var recordNumberRange in recordNumberRanges)
            {
                RemoveTagBinding(repos, sessionId, tag, query, recordNumberRange.Item1, recordNumberRange.Item2);
            }
        }

        private static void RemoveTagBinding(IRepository repos, long sessionId,
                                            TagDefinition tag, string query,
                                            long fromRecordNumber,
                                            long toRecordNumber)
        {
            repos.ExecuteNonQuery(query, tag.Id, sessionId, fromRecordNumber, toRecordNumber);
        }

        public Task RemoveTagsByDataSession(TagDefinition tag, long dataSessionId, DateTime fromTimestamp, DateTime toTimestamp)
        {
            var deleteDataRecordTagsByDataSessionQuery = ProjectQueries.GetDeleteDataRecordTagsByDataSessionQuery();

            return UseRepos(repos =>
                {
                    // The bounds are derived as in GetTagSubjectIds. The data record cache is
                    // cleared afterwards, since the delete does not report which records lost the
                    // tag.
                    var fromRecordNumber = GetRecordNumberByTimestampAndDataSession(repos, dataSessionId, fromTimestamp) + 1;
                    var toRecordNumber = GetRecordNumberByTimestampAndDataSession(repos, dataSessionId, toTimestamp);
                    RemoveTagBinding(repos, dataSessionId, tag, deleteDataRecordTagsByDataSessionQuery, fromRecordNumber, toRecordNumber);
                    m_DataRecordTags.Clear();
                });
        }

        /// <summary>
        /// Deletes by record number ranges, then drops the whole data record cache for the same
        /// reason.
        /// </summary>
        public Task RemoveTagsByDataSession(TagDefinition tag, long dataSessionId, IEnumerable<long> recordNumbers)
        {
            var deleteDataRecordTagsByDataSessionQuery = ProjectQueries.GetDeleteDataRecordTagsByDataSessionQuery();

            return UseRepos(repos =>
            {
                RemoveTagBinding(repos, dataSessionId, tag, deleteDataRecordTagsByDataSessionQuery, recordNumbers);
                m_DataRecordTags.Clear();
            });
        }

        public Task RemoveTagsBySensorSession(TagDefinition tag, long sensorSessionId, DateTime fromTimestamp, DateTime toTimestamp)
        {
            var deleteSensorTagsBySensorSessionQuery = ProjectQueries.GetDeleteSensorTagsBySensorSessionQuery();

            return UseRepos(repos =>
                {
                    // The sensor session gives the bounds here, and only the sensor output cache
                    // is cleared afterwards.
                    var fromRecordNumber = GetRecordNumberByTimestampAndSensorSession(repos, sensorSessionId, fromTimestamp) + 1;
                    var toRecordNumber = GetRecordNumberByTimestampAndSensorSession(repos, sensorSessionId, toTimestamp);
                    RemoveTagBinding(repos, sensorSessionId, tag, deleteSensorTagsBySensorSessionQuery, fromRecordNumber, toRecordNumber);
                    m_SensorOutputTags.Clear();
                });
        }

        public Task RemoveTagsBySensorSession(TagDefinition tag, long sensorSessionId, IEnumerable<long> recordNumbers)
        {
            // Deletes by record number ranges within the sensor session, then drops the sensor
            // output cache.
            var deleteSensorTagsBySensorSessionQuery = ProjectQueries.GetDeleteSensorTagsBySensorSessionQuery();

            return UseRepos(repos =>
            {
                RemoveTagBinding(repos, 
                    sensorSessionId,
                    tag,
                    deleteSensorTagsBySensorSessionQuery,
                    recordNumbers);
                m_SensorOutputTags.Clear();
            });
        }

        public Task RemoveTagsByParameterSession(TagDefinition tag, long parameterSessionId, DateTime fromTimestamp, DateTime toTimestamp)
        {
            // Parameter value links have no cache, so nothing is cleared after the delete.
            var deleteParameterTagsQuery = ProjectQueries.GetDeleteParameterTagsByParameterSessionQuery();

            return UseRepos(repos =>
                {
                    var fromRecordNumber = GetRecordNumberByTimestampAndParameterSession(repos, parameterSessionId,
                                                                                         fromTimestamp) + 1;
                    var toRecordNumber = GetRecordNumberByTimestampAndParameterSession(repos, parameterSessionId,
                                                                                       toTimestamp);
                    RemoveTagBinding(repos,
                        parameterSessionId,
                        tag,
                        deleteParameterTagsQuery,
                        fromRecordNumber,
                        toRecordNumber);
                });
        }

        public Task RemoveTagsByParameterSession(TagDefinition tag, long parameterSessionId, IEnumerable<long> recordNumbers)
        {
            // Deletes the parameter value links in each consecutive record number range of the
            // session.
            var deleteParameterTagsQuery = ProjectQueries.GetDeleteParameterTagsByParameterSessionQuery();

            return UseRepos(repos =>
            {
                RemoveTagBinding(repos,
                    parameterSessionId,
                    tag,
                    deleteParameterTagsQuery,
                    recordNumbers);
            });
        }
        
        public Task UpdateDataSession(DataSession dataSession)
        {
            // Writes only to the database; DataSets keeps the same object and is not reloaded.
            return UseRepos(repos => repos.Update(dataSession, dataSession.Id));
        }

        /// <summary>
        /// The three public resolvers differ only in the query they pass; each returns the first
        /// record number found, or -1.
        /// </summary>
        public long GetRecordNumberByTimestampAndParameterSession(IRepository repos, long parameterSessionId,
                                                                     DateTime timestamp)
        {
            return GetRecordNumberByTimestamp(repos, ProjectQueries.GetRecordNumberByTimestampAndParameterSessionQuery, parameterSessionId, timestamp);
        }

        public long GetRecordNumberByTimestampAndSensorSession(IRepository repos, long sensorSessionId, DateTime timestamp)
        {
            return GetRecordNumberByTimestamp(repos, ProjectQueries.GetRecordNumberByTimestampAndSensorSessionQuery, sensorSessionId, timestamp);
        }

        public long GetRecordNumberByTimestampAndDataSession(IRepository repos, long dataSessionId, DateTime timestamp)
        {
            return GetRecordNumberByTimestamp(repos, ProjectQueries.GetRecordNumberByTimestampAndDataSessionQuery, dataSessionId, timestamp);
        }

        /// <summary>
        /// The program's times are UTC, so only a Local value is shifted by the local offset; an
        /// Unspecified value, as the chart gives, is taken as UTC. The first matching record
        /// number is returned, or -1 when none matches.
        /// </summary>
        private static long GetRecordNumberByTimestamp(IRepository repos, string sql, long sessionId, DateTime timestamp)
        {
            // Example: at a local offset of +2 hours, a Local 10:00 becomes 08:00 UTC, while an
            // Unspecified 10:00 stays 10:00 and is only marked as UTC.
            var utc = timestamp.Kind == DateTimeKind.Local ? timestamp.ToUniversalTime() : DateTime.SpecifyKind(timestamp, DateTimeKind.Utc);
            var result = repos.Query<long>(sql, sessionId, utc);
            return result.Any() ? result.First() : -1;
        }

        public Task<DataSession> GetDataSession(long dataSessionId)
        {
            return UseRepos(repos => repos.Single<DataSession>(dataSessionId));
        }

        /// <summary>
        /// Filters the in-memory Tags rather than the database, so the result follows Tags' order,
        /// and ids with no tag are ignored. It is deferred, so Tags is read each time the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<TagDefinition> ResolveTags(IEnumerable<long> parameterValueTags)
        {
            return Tags.Where(t => parameterValueTags.Contains(t.Id));
        }

        /// <summary>
        /// Blocks the caller until the fetch ends. The returned tags are new objects read from the
        /// database, not the instances held in Tags.
        /// </summary>
        public IList<TagDefinition> GetParameterValueTags(long id)
        {
            const string sqlString =
                @"SELECT td.*
FROM TagDefinition AS td
INNER JOIN TagDefinitionParameterValue AS tdpv ON tdpv.TagDefinition_id = td.Id
WHERE tdpv.ParameterValue_id = @0";
            return Fetch<TagDefinition>(sqlString, id).Result;
        }

        public Task<bool> IsAnyParameterValuesTagedWithTag(TagDefinition tag, IEnumerable<long> parameterValueIds)
        {
            return UseRepos(repos =>
                {
                    // The elapsed time is written to the console in the finally block, so it is
                    // printed even when the query throws.
                    var sw = Stopwatch.StartNew();
                    try
                    {
                        var sql = GetIsAnyParameterValuesTagedQueries(tag.Id, parameterValueIds);
                        var total = repos.Single<long>(sql);
                        return total > 0;
                    }
                    finally
                    {
                        System.Console.WriteLine("IsAnyParameterValuesTagedWithTag: {0}", sw.ElapsedMilliseconds);
                    }
                });
        }

        private static string GetIsAnyParameterValuesTagedQueries(long tagId, IEnumerable<long> valueIds)
        {
            var sb = new StringBuilder();
            sb.Append("select count(*) from TagDefinitionParameterValue where ");
            // Example: tag 5 with values 1, 2 and 3 gives "... TagDefinition_id = 5 and
            // ParameterValue_id in (1, 2, 3)". No values give "in ()".
            sb.AppendFormat("TagDefinition_id = {0} and ParameterValue_id in ({1})", tagId, string.Join(", ", valueIds));
            return sb.ToString();
        }

        public Task UpdateProjectInformation(ProjectInfo projectInfo)
        {
            // Runs only while m_ProjectInformation is null, so after one success it returns at
            // once. It works from m_ProjectInfo, the instance given to the constructor.
            return UseRepos(repos =>
            {
                if (m_ProjectInformation != null)
                    return;

                var databaseCount = repos.SingleOrDefault<long>("select count(*) from ProjectVersion");
                var noDatabaseVersionInfo = databaseCount == 0;

                // Checked before anything is written, so a cancel at this point faults the task
                // without inserting a row.
                m_CancelAllSource.Token.ThrowIfCancellationRequested();

                if (noDatabaseVersionInfo)
                {
                    var projectVersion = new ProjectVersion
                    {
                        Id = ImportTarget.GetNextId<ProjectVersion>(),
                        ProjectName = String.IsNullOrEmpty(m_ProjectInfo.Name) ? String.Empty : m_ProjectInfo.Name,
                        ProjectDescription = String.IsNullOrEmpty(m_ProjectInfo.Description) ? String.Empty : m_ProjectInfo.Description,
                        CreationTimestamp = m_ProjectInfo.CreatedTime,
                        DatabaseVersion = ProjectSchemaManager.CurrentProjectVersion
                    };

                    repos.Insert(projectVersion);
                    m_ProjectInformation = projectVersion;
                }
                else
                {
                    // With one or more rows present, the row returned by this query becomes the
                    // cached version.
                    m_ProjectInformation = repos.SingleOrDefault<ProjectVersion>("select * from ProjectVersion");
                }
            });
        }

        public ObservableCollection<DataSession> DataSets { get; private set; }
        public ObservableCollection<TagDefinition> Tags { get; private set; }

        public Task DeleteDataSessionAsync(DataSession dataSession)
        {
            // After the delete, the maximum ids are read again for the next-id controller. The
            // session leaves DataSets on the UI scheduler whether or not the delete faulted,
            // because this ContinueWith has no condition.
            return UseRepos(
                    repos =>
                    {
                        repos.Delete(dataSession);

                        m_NextIdController.RefreshDictionary(repos.GetMaxId);
                    })
                    .ContinueWith(t => { DataSets.Remove(dataSession); }, m_ApplicationResources.UiTaskScheduler);
        }

        public Task<int> GetRecordCountInDataSet(long dataSessionId)
        {
            return UseRepos(repos =>
                {
                    // UseRepos already skips the work if cancellation came earlier. This check
                    // covers a cancel that arrives after the task has started, and it faults the
                    // task instead of returning 0.
                    m_CancelAllSource.Token.ThrowIfCancellationRequested();

                    return repos.Single<int>("select count(*) from DataRecord where DataSession_id = @0", dataSessionId);
                });
        }

        public Task<Tuple<DateTime, DateTime>> GetDataSetTimeperiod(long id)
        {
            // Returns the earliest and latest Timestamp among the DataRecord rows that belong to
            // the given DataSession.
            return UseRepos(repos => repos.GetMinMax<DateTime, DataRecord, DataSession>("Timestamp", id));
        }

        /// <summary>
        /// Reads only the cache that UpdateStatusElements fills, and returns null for an unknown id
        /// instead of throwing.
        /// </summary>
        public IStatusElement GetStatusElement(long statusId)
        {
            if (!m_StatusElements.Contains(statusId))
            {
                return null;
            }

            return m_StatusElements[statusId];
        }

        public IImporterTarget ImportTarget { get; private set; }

        public IExportSource ExportSource
        {
            get
            {
                // Each read of the property builds a new ExportSource over the shared lifetime
                // controller.
                return new ExportSource(m_UseController);
            }
        }

        Task<IList<T>> Fetch<T>()
        {
            return this.Fetch<T>(CancellationToken.None);
        }

        Task<IList<T>> Fetch<T>(CancellationToken token)
        {
            // TakeWhile stops pulling rows once either this instance's token or the caller's token
            // is cancelled, so a cancelled fetch can return a partial list.
            return UseRepos<IList<T>>(repos => repos.Query<T>().TakeWhile(_ => !m_CancelToken.IsCancellationRequested && !token.IsCancellationRequested).ToList())
                .ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            m_ExceptionHandler.LogTaskException(t);
                        }

                        // A null result, which UseRepos gives when the instance was already
                        // cancelled, becomes an empty list. After a fault, Result rethrows, so the
                        // logged fault also faults the returned task.
                        return t.Result ?? new List<T>();
                    });
        }

        Task<IList<T>> Fetch<T>(string query, params object[] args)
        {
            return this.Fetch<T>(CancellationToken.None, query, args);
        }

        Task<IList<T>> Fetch<T>(CancellationToken token, string query, params object[] args)
        {
            // Same as the parameterless Fetch, except the rows come from the given query and its
            // @0-style arguments.
            return UseRepos<IList<T>>(repos => repos.Query<T>(query, args).TakeWhile(_ => !m_CancelToken.IsCancellationRequested && !token.IsCancellationRequested).ToList())
                .ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        m_ExceptionHandler.LogTaskException(t);
                    }

                    return t.Result ?? new List<T>();
                });
        }

        Task<IList<T>> FetchChildren<T, TParent>(long parentId)
        {
            return this.FetchChildren<T, TParent>(CancellationToken.None, parentId);
        }

        Task<IList<T>> FetchChildren<T, TParent>(CancellationToken token, long parentId)
        {
            // Reads the children of the parent with the given id. Unlike Fetch, the continuation
            // does not log a fault itself, and Result rethrows it.
            return UseRepos<IList<T>>(repos => repos.Query<T, TParent>(parentId).TakeWhile(_ => !m_CancelToken.IsCancellationRequested && !token.IsCancellationRequested).ToList())
                .ContinueWith(t =>
                {
                    return t.Result ?? new List<T>();
                });
        }

        Task InsertWithoutSettingId<T>(T item)
        {
            return this.Insert(CancellationToken.None, item);
        }

        Task InsertAndSetId<T>(T item)
        {
            // The id is set on the caller's thread before the insert task is queued, so the item
            // already carries it when this method returns.
            SetIdProperty(item);
            return InsertWithoutSettingId(item);
        }

        private void SetIdProperty<T>(T item)
        {
            // The Id property is looked up on the item's runtime type, while the next id is drawn
            // for the static type T.
            var property = item.GetType().GetProperty("Id", BindingFlags.Instance | BindingFlags.Public);
            var nextId = m_NextIdController.GetNextId<T>();
            property.SetValue(item, nextId, null);
        }

        Task Insert<T>(CancellationToken token, T item)
        {
            return UseRepos(repos => repos.Insert(item));
        }

        Task Delete<T>(T item)
        {
            return this.Delete(CancellationToken.None, item);
        }

        Task Delete<T>(CancellationToken token, T item)
        {
            return UseRepos(repos => repos.Delete(item));
        }

        Task Update<T>(T item, long id)
        {
            return this.Update(CancellationToken.None, item, id);
        }

        Task Update<T>(CancellationToken token, T item, long id)
        {
            return UseRepos(repos => repos.Update(item, id));
        }

        Task<T> Single<T>(long? id)
        {
            return UseRepos(repos => repos.Single<T>(id));
        }

        Task<T> Single<T>(string query, params object[] args)
        {
            return UseRepos(repos => repos.Single<T>(query, args));
        }

        public Task<long> Count<T>()
        {
            return UseRepos(repos => repos.Count<T>());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ProjectRepository()
        {
            this.Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only a call from Dispose releases the controller; the finalizer path leaves it
            // alone. Setting the field to null makes a second Dispose do nothing.
            if (disposing && m_UseController != null)
            {
                m_UseController.Dispose();
                m_UseController = null;
            }
        }

        /// <summary>
        /// Every database call goes through here. Once the repository is cancelled the action is
        /// skipped and the task completes without opening a repository. The continuation logs a
        /// fault and then rethrows it, so the returned task faults when the action threw.
        /// </summary>
        private Task UseRepos(Action<IRepository> action)
        {
            return Task.Factory.Do(() =>
            {
                if (m_CancelToken.IsCancellationRequested)
                    return;

                // The wrapper from GetResource is disposed when the action returns or throws, so
                // the repository is handed back even on failure.
                using (var repos = m_UseController.GetResource())
                {
                    var repository = repos.DisposableResource;
                    action(repository);
                }
            })
            .ContinueWith(t =>
            {
                m_ExceptionHandler.LogTaskException(t);
                t.Wait();
            });
        }

        /// <summary>
        /// The value-returning form of UseRepos. After cancellation it returns default(T) without
        /// touching the database: null for lists, so Fetch swaps in an empty list, and 0 for
        /// counts, so GetUseCount gives 0. Reading Result in the continuation rethrows a fault
        /// after it has been logged.
        /// </summary>
        private Task<T> UseRepos<T>(Func<IRepository, T> function)
        {
            return Task.Factory.Do(() =>
                {
                    if (m_CancelToken.IsCancellationRequested)
                        return default(T);

                    using (var repos = m_UseController.GetResource())
                    {
                        var repository = repos.DisposableResource;
                        return function(repository);
                    }
                })
                .ContinueWith(t =>
                    {
                        m_ExceptionHandler.LogTaskException(t);
                        return t.Result;
                    });
        }
    }
}
