/*
 * Tag storage: tag definitions, plus links between tags and data records, sensor outputs and
 * parameter values. Links can be added or removed by explicit ids, or within one session by a time
 * range or by a set of record numbers. Tags is observable so that bound views follow inserts and
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Data
{
    public interface ITagRepository
    {
        ObservableCollection<TagDefinition> Tags { get; }
        Task<long> GetUseCount(TagDefinition tag);
        /// <summary>
        /// The params array lets one call tag several data records.
        /// </summary>
        Task AddDataRecordTag(TagDefinition tag, params long[] dataRecordIds);
        Task RemoveDataRecordTag(TagDefinition tag, params long[] dataRecordIds);
        Task AddSensorTag(TagDefinition tag, params long[] sensorIds);
        Task RemoveSensorTag(TagDefinition tag, params long[] sensorIds);

        // Tagging per session.
        Task AddDataRecordTag(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp);
        /// <summary>
        /// This overload selects records by record number instead of by time.
        /// </summary>
        Task AddDataRecordTag(TagDefinition tag, long id, IEnumerable<long> recordNumbers);
        Task AddSensorTag(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp);
        /// <summary>
        /// Here the session id parameter is named sensorIds.
        /// </summary>
        Task AddSensorTag(TagDefinition tag, long sensorIds, IEnumerable<long> recordNumbers);
        Task AddParameterTag(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp);
        Task AddParameterTag(TagDefinition tag, long id, IEnumerable<long> recordNumbers);

        /// <summary>
        /// Removal mirrors the add overloads and is scoped to a data session.
        /// </summary>
        Task RemoveTagsByDataSession(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp);
        Task RemoveTagsByDataSession(TagDefinition tag, long id, IEnumerable<long> recordNumbers);
        Task RemoveTagsBySensorSession(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp);
        Task RemoveTagsBySensorSession(TagDefinition tag, long id, IEnumerable<long> recordNumbers);
        Task RemoveTagsByParameterSession(TagDefinition tag, long id, DateTime fromTimestamp, DateTime toTimestamp);
        Task RemoveTagsByParameterSession(TagDefinition tag, long id, IEnumerable<long> recordNumbers);       

        /// <summary>
        /// Synchronous lookups of the tags attached to a single item.
        /// </summary>
        IList<TagDefinition> GetSensorOutputTags(long sensorOutputId);
        IList<TagDefinition> GetDataRecordTags(long dataRecordId);
        IList<TagDefinition> GetParameterValueTags(long id);
        /// <summary>
        /// Persists changes to an existing tag; InsertTag and DeleteTag add and remove tags.
        /// </summary>
        Task UpdateTag(TagDefinition model);
        Task InsertTag(TagDefinition tag);
        Task DeleteTag(TagDefinition tag);

        /// <summary>
        /// Resolve ids to actual tag elements.
        /// </summary>
        IEnumerable<TagDefinition> ResolveTags(IEnumerable<long> parameterValueTags);
    }
}
