/*
 * One value of a sensor session with its record, status and array index. It carries the same value
 * columns as ParameterValuesQueryResult, without record id, sensor description or tags, and it
 * reads Timestamp as UTC.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model.Query
{
    public class ValuesBySensorSessionQueryResult
    {
        public long ParameterValueId { get; set; }
        public long RecordNumber { get; set; }
        public long RecordStatusId { get; set; }

        [Column(ForceToUtc = true)]
        public DateTime Timestamp { get; set; }

        public double Value { get; set; }

        public long ValueStatusId { get; set; }
        public long ParameterSession_id { get; set; }
        public long ArrayIndex { get; set; }
        public long SensorOutputId { get; set; }
        public long SensorOutputStatusId { get; set; }
    }
}
