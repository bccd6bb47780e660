/*
 * A timestamped value with its record number; the timestamp is read as UTC because of ForceToUtc.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model.Query
{
    public class SystemValuesBySystemParameterSessionQueryResult
    {
        public long RecordNumber { get; set; }

        [Column(ForceToUtc = true)]
        public DateTime Timestamp { get; set; }

        public double Value { get; set; }
    }
}
