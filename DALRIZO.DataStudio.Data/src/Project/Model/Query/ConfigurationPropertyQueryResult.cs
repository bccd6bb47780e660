/*
 * Flat result row combining a property value with its property's format, unit and range and the
 * descriptions of its property, node and category; members are filled by matching result column
 * names.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model.Query
{
    public class ConfigurationPropertyQueryResult
    {
        public long Id { get; set; }
        public long ValueIndex { get; set; }
        public string Value { get; set; }
        public string Format { get; set; }
        public string Unit { get; set; }
        public string RangeMax { get; set; }
        public string RangeMin { get; set; }
        public string DataType { get; set; }
        public string ValueDescription { get; set; }
        public string PropertyDescription { get; set; }
        public string NodeDescription { get; set; }
        public string CategoryDescription { get; set; }
    }
}
