/*
 * Property category with its numeric category id and description.
 */
using System;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class ConfigurationPropertyCategory
    {
        public Int64 Id { get; set; }
        public Int64 PropertyCategoryId { get; set; }
        public String Description { get; set; }
    }
}
