/*
 * Holds one row of the ParameterValueSummaryView query used by the CSV exporter. A row describes
 * one parameter value, with its record, sensor and parameter session ids, timestamp, value and
 * optional status ids and offsets.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using System;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class ParameterValueSummaryView
    {
        public long DataRecordId { get; set; }
        public long DataSession_id { get; set; }
        public long SensorSession_id { get; set; }
        public long ParameterSession_id { get; set; }
        public long RecordNumber { get; set; }
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// The exporter treats null as index 0.
        /// </summary>
        public long? ArrayIndex { get; set; }
        public double Value { get; set; }
        public long? DataRecordStatusElementId { get; set; }
        public long? SensorOutputStatusElementId { get; set; }
        public long? ParameterValueStatusElementId { get; set; }
        public double? SensorTimeOffset { get; set; }
        public double? ValueTimeOffset { get; set; }
    }
}
