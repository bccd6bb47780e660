/*
 * One parameter value joined with its data record, sensor output status and tags, as returned by a
 * query.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model.Query
{
    public class ParameterValuesQueryResult
    {
        #region Properties (Caterory/Properties/Values)
        public long DataRecordId { get; set; }

        public long ParameterValueId { get; set; }

        public long RecordNumber { get; set; }

        public long RecordStatusId { get; set; }

        /// <summary>
        /// ForceToUtc makes PetaPoco mark the read DateTime as UTC, so stored timestamps are not
        /// treated as local time.
        /// </summary>
        [Column(ForceToUtc = true)]
        public DateTime Timestamp { get; set; }

        public double Value { get; set; }

        public long ValueStatusId { get; set; }

        public long ParameterSession_id { get; set; }

        public long ArrayIndex { get; set; }

        public string SensorDescription { get; set; }

        public long SensorOutputId { get; set; }

        public long SensorOutputStatusId { get; set; }

        public string ParameterValueTags { get; set; }

        #endregion
    }
}
