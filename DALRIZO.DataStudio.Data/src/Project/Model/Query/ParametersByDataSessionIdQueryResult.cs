/*
 * Result row listing a parameter with its unit, sensor and product details; NodeTypeId, RangeMin
 * and RangeMax are nullable so missing values read as null.
 */
namespace DALRIZO.DataStudio.Data.Project.Model.Query
{
    public class ParametersByDataSessionIdQueryResult
    {
        public long Id { get; set; }
        public string Parameter { get; set; }
        public string Unit { get; set; }
        public string Sensor { get; set; }
        public string ProductNumber { get; set; }
        public string ProductName { get; set; }
        public long? NodeTypeId { get; set; }
        public double? RangeMin { get; set; }
        public double? RangeMax { get; set; }
        public string SensorId { get; set; }
    }
}
