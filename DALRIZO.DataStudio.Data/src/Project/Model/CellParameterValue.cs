/*
 * Row for one cell value of a cell parameter. PopulateAndPersist fills the row from a parsed
 * parameter, links it to its cell parameter session and inserts it.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class CellParameterValue
    {
        [Column]
        public Int64 Id { get; set; }

        [Column]
        public Int64 CellIndex { get; set; }

        [Column]
        public Double Value { get; set; }

        [Column]
        public Double? TimeOffset { get; set; }

        [Column]
        public Int64 CellParameterSession_id { get; set; }

        [Column]
        public Int64 ColumnOutput_id { get; set; }

        [Column]
        public Int64? StatusElement_id { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, IImportSessionCache cache, ColumnSession columnSession, Parameter parameter, EParameterType parameterType, Double value, int? arrayIndex, int cellIndex)
        {
            // The id is taken from the import target's id controller before the insert.
            Id = repos.GetNextId<CellParameterValue>();
            // The status code maps to a status id through the cache; the result may be null.
            StatusElement_id = cache.GetStatusId(parameter.StatusCode);
            Value = value;
            CellIndex = cellIndex;
            // The time offset is stored only when the parameter marks it as specified; otherwise
            // the column is null.
            TimeOffset = parameter.TimeOffsetSpecified ? (Double?)parameter.TimeOffset : null;

            // The cell parameter session is obtained through the target and cache for this
            // parameter and column session.
            var cellParameterSession = repos.GetCellParameterSession(cache, parameter, columnSession);

            CellParameterSession_id = cellParameterSession.Id;

            repos.Insert(this);
        }
    }
}
