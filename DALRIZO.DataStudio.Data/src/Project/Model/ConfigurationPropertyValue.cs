/*
 * One indexed value of a configuration property, linked to it by id.
 */
using System;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class ConfigurationPropertyValue
    {
        public Int64 Id { get; set; }
        public Int64 ValueIndex { get; set; }
        public String Value { get; set; }
        public Int64 ConfigurationProperty_id { get; set; }
    }
}
