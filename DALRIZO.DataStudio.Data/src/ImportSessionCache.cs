/*
 * Caches the entities already created during one import so they can be found again by their
 * natural keys instead of being queried again. Each keyed collection derives its key from the item
 * itself through a delegate. Composite keys use Tuple, whose structural equality lets two tuples
 * holding the same values match. Status elements are resolved lazily: GetStatusId looks in memory,
 * then in the target store, and creates and inserts a row only when none exists, caching it either
 * way.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data
{
    public class ImportSessionCache : IImportSessionCache
    {
        private readonly IImporterTarget m_Repository;

        public ImportSessionCache(IImporterTarget repos)
        {
            m_Repository = repos;

            m_StatusElements =
                new DelegateKeyedCollection<long, StatusElement>(i => i.Code);

            // Device sessions, device definitions and sensor definitions are keyed by SessionId,
            // DeviceId and SensorId, each a string taken from the item.
            DeviceSessions
                = new DelegateKeyedCollection<string, DeviceSession>(d => d.SessionId);

            DeviceDefinitions
                = new DelegateKeyedCollection<string, DeviceDefinition>(d => d.DeviceId);

            SensorDefinitions
                = new DelegateKeyedCollection<string, SensorDefinition>(d => d.SensorId);

            // Keyed by sensor session and parameter id together, so one parameter id may occur
            // once per sensor session, e.g. (5, "P1") and (6, "P1") are distinct.
            ParameterSessions
                = new DelegateKeyedCollection<Tuple<long, string>, ParameterSession>(d => Tuple.Create(d.SensorSession_id, d.ParameterId));

            // The key is CategoryId followed directly by Description, e.g. 3 and "Power" give
            // "3Power".
            ConfigurationCategories
                = new DelegateKeyedCollection<string, ConfigurationCategory>(
                    cc => string.Format("{0}{1}", cc.CategoryId, cc.Description));

            ConfigurationPropertyCategories
                = new DelegateKeyedCollection<string, ConfigurationPropertyCategory>(
                    cc => string.Format("{0}{1}", cc.PropertyCategoryId, cc.Description));

            ConfigurationNodes
                = new DelegateKeyedCollection<Tuple<long, string>, ConfigurationNode>(
                    cc => Tuple.Create(cc.Configuration_id, cc.NodeConfigId));

            ProfileSessions
                = new DelegateKeyedCollection<Tuple<long, string>, ProfileSession>(
                    ps => Tuple.Create(ps.SensorSession_id, ps.ParameterId));

            // Keyed by the row Id itself, so items must have their ids before they are added.
            CellParameterSessions
                = new DelegateKeyedCollection<long, CellParameterSession>(
                    c => c.Id);

            SensorSessionsWithSensorId 
                = new List<Tuple<SensorSession, string>>();

            ImportedRecordNumbers = new Dictionary<DataSession, HashSet<long>>();
        }

        #region IImportProcessState

        public bool TryGetTagId(EStatusLevel statusLevel,
            out long tagId)
        {
            // The Error level maps to the All tag and every other level to IsGood; the method always
            // succeeds.
            tagId = statusLevel == EStatusLevel.Error
                        ? (int) DataRecordTag.All
                        : (int) DataRecordTag.IsGood;

            return true;
        }

        public IDictionary<DataSession, HashSet<long>> ImportedRecordNumbers { get; private set; }

        /// <summary>
        /// Codes not defined in Status fall back to Status.Unknown, and Ok yields null so no status
        /// row is referenced.
        /// </summary>
        public long? GetStatusId(int statusCode)
        {
            var status = Status.CodeIsDefined(statusCode) ? Status.GetByCode(statusCode) : Status.Unknown;

            if (status == Status.Ok)
            {
                return null;
            }

            // Cache hit: the id stored on an earlier call for this code is reused without touching
            // the store.
            if (m_StatusElements.Contains(status.Code))
            {
                return m_StatusElements[status.Code].Id;
            }

            // Get or create a statusElement from the database.
            var result = m_Repository
                .SingleOrDefault<StatusElement>("select * from StatusElement where Code = @0", status.Code);

            // No row for this code yet: one is built from the Status entry with a fresh id and
            // inserted, so later lookups find it by code.
            if (result == null)
            {
                result = new StatusElement
                             {
                                 Code = status.Code,
                                 Description = status.Description,
                                 Level = (int) status.Level,
                                 Id = m_Repository.GetNextId<StatusElement>()
                             };

                m_Repository.Insert(result);
            }

            // Reached only after the Contains check failed, so the cache holds at most one element
            // per code.
            m_StatusElements.Add(result);

            return result.Id;
        }

        public DeviceSession DeviceSession { get; set; }

        public TagDefinition GetTag(int? tagId)
        {
            return null;
        }

        public DataSession DataSession { get; set; }

        public KeyedCollection<string, DeviceSession> DeviceSessions { get; private set; }

        public KeyedCollection<string, DeviceDefinition> DeviceDefinitions { get; private set; }

        public KeyedCollection<string, SensorDefinition> SensorDefinitions { get; private set; }

        public KeyedCollection<Tuple<long, string>, ParameterSession> ParameterSessions { get; private set; }

        public KeyedCollection<long, CellParameterSession> CellParameterSessions { get; private set; }

        public Configuration Configuration { get; set; }

        public KeyedCollection<string, ConfigurationCategory> ConfigurationCategories { get; private set; }

        public KeyedCollection<string, ConfigurationPropertyCategory> ConfigurationPropertyCategories { get; private set; }

        public KeyedCollection<Tuple<long, string>, ConfigurationNode> ConfigurationNodes { get; private set; }

        public IList<ColumnSession> ColumnSessions { get; private set; }

        public KeyedCollection<Tuple<long, string>, ProfileSession> ProfileSessions { get; private set; }

        public IList<Tuple<SensorSession, string>> SensorSessionsWithSensorId { get; private set; }

        #endregion

        #region Private

        /// <summary>
        /// Status elements keyed by Code; filled only by GetStatusId.
        /// </summary>
        private readonly DelegateKeyedCollection<long, StatusElement> m_StatusElements;
       #endregion
    }
}
