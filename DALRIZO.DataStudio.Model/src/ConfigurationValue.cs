/*
 * Plain data holder for one configurable property of a node: its category, description, unit,
 * minimum and maximum range kept as strings, and a list of allowed values.
 */
using System.Collections.Generic;

namespace DALRIZO.DataStudio.Model
{
    public class ConfigurationValue
    {
        public string Node { get; set; }
        public string Category { get; set; }
        public string Property { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public string RangeMax { get; set; }
        public string RangeMin { get; set; }
        public IList<string> Values { get; set; }
    }
}
