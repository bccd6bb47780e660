using System;
namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// Values of one parameter session per record, with the sensor and value offsets.
    /// </summary>
    public class ParameterSessionValues
    {
        public long RecordNumber { get; set; }
        public double Value { get; set; }
        public DateTime Timestamp { get; set; }
        public double SensorOffset { get; set; }
        public double ValueOffset { get; set; }
        public long ParameterSession_id { get; set; }
    }
}
