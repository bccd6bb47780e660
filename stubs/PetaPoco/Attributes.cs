// Stand-in for PetaPoco's mapping attributes (embedded copy, renamed namespace), which is not served: only the members the code uses.
using System;

namespace DALRIZO.DataStudio.DataAccess.PetaPoco
{
    /// <summary>
    /// On a class: only the properties marked [Column] are mapped.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExplicitColumnsAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a mapped property; the column has the property's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        /// <summary>
        /// A DateTime read back into this property is marked as UTC.
        /// </summary>
        public bool ForceToUtc { get; set; }
    }
}
