/*
 * Row for one parameter value. PopulateAndPersist assigns an id, resolves the status, value, array
 * index and time offset, and links the parameter session. It then inserts the row from positional
 * values. When a status was resolved, it also links the row to the tag for that status level.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class ParameterValue
    {
        [Column]
        public Int64 Id { get; set; }
        
        [Column]
        public Int64? ArrayIndex { get; set; }
        
        [Column]
        public Double Value { get; set; }
        
        [Column]
        public Double? TimeOffset { get; set; }
        
        [Column]
        public Int64 ParameterSession_id { get; set; }
        
        [Column]
        public Int64 SensorOutput_id { get; set; }
        
        [Column]
        public Int64? StatusElement_id { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, IImportSessionCache cache, SensorSession sensorSession, Parameter parameter, EParameterType parameterType, Double value, int? arrayIndex)
        {
            Id = repos.GetNextId<ParameterValue>();
            // A status code unknown to the cache yields a null id, and then no status tag is
            // written.
            StatusElement_id = cache.GetStatusId(parameter.StatusCode);
            Value = value;
            ArrayIndex = arrayIndex;
            // The time offset is stored only when it is marked as specified.
            TimeOffset = parameter.TimeOffsetSpecified ? (Double?) parameter.TimeOffset : null;

            var parameterSession = repos.GetParameterSession(cache, parameter, sensorSession, parameterType);

            ParameterSession_id = parameterSession.Id;

            // The values are passed positionally in the order the columns are declared in this
            // class.
            repos.Insert<ParameterValue>(Id, ArrayIndex, Value, TimeOffset, ParameterSession_id, SensorOutput_id, StatusElement_id);

            // Tag with the status level.
            if (StatusElement_id != null)
            {
                // A code without a status definition falls back to Status.Unknown, so the tag
                // lookup uses that level instead.
                var status = Status.GetByCode(parameter.StatusCode) ?? Status.Unknown;

                long statusTagId;
                // The link row is inserted only if the cache holds a tag for the level.
                if (cache.TryGetTagId(status.Level, out statusTagId))
                {
                    repos.Insert(new TagDefinitionParameterValue{ Id = repos.GetNextId<TagDefinitionParameterValue>(), ParameterValue_id = Id, TagDefinition_id = statusTagId });
                }
            }
        }
    }
}
