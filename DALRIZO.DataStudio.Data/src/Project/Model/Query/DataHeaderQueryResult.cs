/*
 * Result row describing one data column: its description, unit, format and range, the sensor and
 * device it belongs to, and its time-series and spectrum sizing.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model.Query
{
    public class DataHeaderQueryResult
    {
        public long Id { get; set; }
        public string Description { get; set; }
        public string Format { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Nullable here, unlike the string ranges of ConfigurationProperty, so a missing bound
        /// reads as null.
        /// </summary>
        public double? RangeMin { get; set; }
        public double? RangeMax { get; set; }
        public string SensorDescription { get; set; }
        public string DeviceDescription { get; set; }
        public string DataType { get; set; }
        public long VectorDimension { get; set; }
        public double TimeSeriesSamplingInterval { get; set; }
        public long TimeSeriesNumberOfSamples { get; set; }
        public double SpectrumFrequencyStart { get; set; }
        public double SpectrumFrequencyResolution { get; set; }
        public string SpectrumFrequencyUnit { get; set; }
        public long SpectrumSize { get; set; }
    }
}
