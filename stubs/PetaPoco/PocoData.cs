// Stand-in for PetaPoco's PocoData/TableInfo (embedded copy, renamed namespaces), which is not served: only the members the code uses.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DALRIZO.DataStudio.DataAccess.PetaPoco
{
    /// <summary>
    /// Table name = class name; key column "Id", not auto-incremented (the program assigns ids).
    /// </summary>
    public class TableInfo
    {
        /// <summary>
        /// Table name, key name and auto-increment are fixed here whatever attributes the class
        /// carries, unlike PetaPoco, which takes them from TableName and PrimaryKey attributes and
        /// by default gives key "ID" with auto-increment.
        /// </summary>
        public string TableName { get; set; }

        public string PrimaryKey { get; set; }

        public bool AutoIncrement { get; set; }
    }
}

namespace DALRIZO.DataStudio.DataAccess.PetaPoco.Internal
{
    public class PocoColumn
    {
        public string ColumnName { get; set; }

        public PropertyInfo PropertyInfo { get; set; }

        public bool ForceToUtc { get; set; }
    }

    public class PocoData
    {
        private static readonly ConcurrentDictionary<Type, PocoData> s_PocoDatas = new ConcurrentDictionary<Type, PocoData>();

        public static PocoData ForType(Type type)
        {
            return s_PocoDatas.GetOrAdd(type, t => new PocoData(t));
        }

        private PocoData(Type type)
        {
            TableInfo = new TableInfo { TableName = type.Name, PrimaryKey = "Id", AutoIncrement = false };

            var explicitColumns = type.IsDefined(typeof(ExplicitColumnsAttribute), true);
            Columns = new Dictionary<string, PocoColumn>(StringComparer.OrdinalIgnoreCase);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite))
            {
                var column = property.GetCustomAttribute<ColumnAttribute>(true);
                if (explicitColumns && column == null)
                {
                    continue;
                }
                // The column name is always the property name, even where a Column attribute names
                // another, whereas PetaPoco uses the attribute's name.
                Columns[property.Name] = new PocoColumn { ColumnName = property.Name, PropertyInfo = property, ForceToUtc = column != null && column.ForceToUtc };
            }
        }

        public TableInfo TableInfo { get; private set; }

        /// <summary>
        /// Mapped columns by name, matched case-insensitively, in declaration order.
        /// </summary>
        public Dictionary<string, PocoColumn> Columns { get; private set; }

        public PocoColumn GetPrimaryKeyColumn(string primaryKeyName)
        {
            PocoColumn column;
            return Columns.TryGetValue(primaryKeyName, out column) ? column : null;
        }
    }
}
