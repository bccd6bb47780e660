// Stand-in for PetaPoco's Database (embedded copy, renamed namespace), which is not served: only the members the code
// calls; the two Page overloads, which only the uncalled Repository.PagedQuery names, throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DALRIZO.DataStudio.DataAccess.PetaPoco.Internal;

namespace DALRIZO.DataStudio.DataAccess.PetaPoco
{
    /// <summary>
    /// Runs SQL on one open connection and maps rows to POCOs or scalars by column name.
    /// </summary>
    public class Database
    {
        private static readonly Regex s_ParamRegex = new Regex(@"(?<!@)@\w+", RegexOptions.Compiled);

        private readonly IDbConnection m_Connection;
        private IDbTransaction m_Transaction;

        public Database(IDbConnection connection)
        {
            m_Connection = connection;
        }

        #region Transactions

        /// <summary>
        /// Transactions do not nest here: a second call replaces the open transaction without
        /// ending it, and every Complete or Abort commits or rolls back at once, while PetaPoco
        /// counts the depth and acts only when the outermost transaction ends.
        /// </summary>
        public void BeginTransaction()
        {
            m_Transaction = m_Connection.BeginTransaction();
        }

        public void CompleteTransaction()
        {
            m_Transaction.Commit();
            m_Transaction.Dispose();
            m_Transaction = null;
        }

        public void AbortTransaction()
        {
            m_Transaction.Rollback();
            m_Transaction.Dispose();
            m_Transaction = null;
        }

        #endregion

        #region Execute and queries

        /// <summary>
        /// Runs a statement or a whole script; returns the rows affected.
        /// </summary>
        public int Execute(string sql, params object[] args)
        {
            using (var cmd = CreateCommand(sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private T ExecuteScalar<T>(string sql, params object[] args)
        {
            using (var cmd = CreateCommand(sql, args))
            {
                return (T)ConvertValue(cmd.ExecuteScalar(), typeof(T), false);
            }
        }

        /// <summary>
        /// Rows are read lazily, when the result is enumerated.
        /// </summary>
        public IEnumerable<T> Query<T>(string sql, params object[] args)
        {
            // The SQL is run as written, while PetaPoco puts a SELECT of the mapped columns FROM
            // the POCO's table in front of text that does not begin with SELECT.
            using (var cmd = CreateCommand(sql, args))
            using (var reader = cmd.ExecuteReader())
            {
                var map = GetMapper(typeof(T), reader);
                while (reader.Read())
                {
                    yield return (T)map(reader);
                }
            }
        }

        public List<T> Fetch<T>(string sql, params object[] args)
        {
            return Query<T>(sql, args).ToList();
        }

        public T Single<T>(string sql, params object[] args)
        {
            return Query<T>(sql, args).Single();
        }

        public T SingleOrDefault<T>(string sql, params object[] args)
        {
            return Query<T>(sql, args).SingleOrDefault();
        }

        // Paging: only the uncalled Repository.PagedQuery needs these, so they do not page.
        public Page<T> Page<T>(long page, long itemsPerPage, string sql, params object[] args)
        {
            throw new NotSupportedException();
        }

        public Page<T> Page<T>(long page, long itemsPerPage, Sql sql)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Insert, Update, Delete

        /// <summary>
        /// Inserts every mapped column of the POCO, the key included; returns the key value.
        /// </summary>
        public object Insert(object poco)
        {
            var tableInfo = PocoData.ForType(poco.GetType()).TableInfo;
            return Insert(tableInfo.TableName, tableInfo.PrimaryKey, tableInfo.AutoIncrement, poco);
        }

        public object Insert(string tableName, string primaryKeyName, object poco)
        {
            return Insert(tableName, primaryKeyName, true, poco);
        }

        /// <summary>
        /// With autoIncrement the key column is left to the database and the new key is written back to the POCO.
        /// </summary>
        public object Insert(string tableName, string primaryKeyName, bool autoIncrement, object poco)
        {
            var pocoData = PocoData.ForType(poco.GetType());
            var columns = pocoData.Columns.Values
                .Where(c => !autoIncrement || !string.Equals(c.ColumnName, primaryKeyName, StringComparison.OrdinalIgnoreCase))
                .ToList();
            var sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", tableName,
                                    string.Join(",", columns.Select(c => c.ColumnName)),
                                    string.Join(",", columns.Select((c, i) => "@" + i)));
            Execute(sql, columns.Select(c => c.PropertyInfo.GetValue(poco)).ToArray());

            var keyColumn = pocoData.GetPrimaryKeyColumn(primaryKeyName);
            if (!autoIncrement)
            {
                return keyColumn == null ? null : keyColumn.PropertyInfo.GetValue(poco);
            }
            var id = ExecuteScalar<long>("SELECT last_insert_rowid()");
            if (keyColumn != null)
            {
                keyColumn.PropertyInfo.SetValue(poco, ConvertValue(id, keyColumn.PropertyInfo.PropertyType, false));
            }
            return id;
        }

        public int Update(object poco)
        {
            var tableInfo = PocoData.ForType(poco.GetType()).TableInfo;
            return Update(tableInfo.TableName, tableInfo.PrimaryKey, poco, null, null);
        }

        public int Update(object poco, object primaryKeyValue)
        {
            var tableInfo = PocoData.ForType(poco.GetType()).TableInfo;
            return Update(tableInfo.TableName, tableInfo.PrimaryKey, poco, primaryKeyValue, null);
        }

        public int Update(string tableName, string primaryKeyName, object poco)
        {
            return Update(tableName, primaryKeyName, poco, null, null);
        }

        public int Update(object poco, IEnumerable<string> columns)
        {
            var tableInfo = PocoData.ForType(poco.GetType()).TableInfo;
            return Update(tableInfo.TableName, tableInfo.PrimaryKey, poco, null, columns);
        }

        /// <summary>
        /// Sets the given columns (all mapped columns but the key when null) of the row whose key is
        /// primaryKeyValue, or the POCO's own key when that is null.
        /// </summary>
        private int Update(string tableName, string primaryKeyName, object poco, object primaryKeyValue, IEnumerable<string> columnNames)
        {
            var pocoData = PocoData.ForType(poco.GetType());
            var columns = pocoData.Columns.Values
                .Where(c => !string.Equals(c.ColumnName, primaryKeyName, StringComparison.OrdinalIgnoreCase))
                .Where(c => columnNames == null || columnNames.Contains(c.ColumnName, StringComparer.OrdinalIgnoreCase))
                .ToList();
            var args = columns.Select(c => c.PropertyInfo.GetValue(poco)).ToList();
            args.Add(primaryKeyValue ?? pocoData.GetPrimaryKeyColumn(primaryKeyName).PropertyInfo.GetValue(poco));

            var sql = string.Format("UPDATE {0} SET {1} WHERE {2} = @{3}", tableName,
                                    string.Join(", ", columns.Select((c, i) => c.ColumnName + " = @" + i)),
                                    primaryKeyName, columns.Count);
            return Execute(sql, args.ToArray());
        }

        public int Delete(object poco)
        {
            var pocoData = PocoData.ForType(poco.GetType());
            return Delete(pocoData, pocoData.GetPrimaryKeyColumn(pocoData.TableInfo.PrimaryKey).PropertyInfo.GetValue(poco));
        }

        /// <summary>
        /// Takes either a T, whose key is used, or the key itself.
        /// </summary>
        public int Delete<T>(object pocoOrPrimaryKey)
        {
            var pocoData = PocoData.ForType(typeof(T));
            var primaryKey = pocoOrPrimaryKey is T
                ? pocoData.GetPrimaryKeyColumn(pocoData.TableInfo.PrimaryKey).PropertyInfo.GetValue(pocoOrPrimaryKey)
                : pocoOrPrimaryKey;
            return Delete(pocoData, primaryKey);
        }

        private int Delete(PocoData pocoData, object primaryKey)
        {
            var sql = string.Format("DELETE FROM {0} WHERE {1} = @0", pocoData.TableInfo.TableName, pocoData.TableInfo.PrimaryKey);
            return Execute(sql, primaryKey);
        }

        #endregion

        #region Commands and mapping

        /// <summary>
        /// @0..@n take the argument at that position; @name takes the property of that name from the
        /// first argument that has one (an anonymous object). Each occurrence becomes its own parameter.
        /// </summary>
        private IDbCommand CreateCommand(string sql, object[] args)
        {
            var cmd = m_Connection.CreateCommand();
            cmd.Transaction = m_Transaction;
            args = args ?? new object[0];

            var values = new List<object>();
            cmd.CommandText = s_ParamRegex.Replace(sql, m =>
            {
                var name = m.Value.Substring(1);
                int index;
                object value;
                if (int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out index))
                {
                    if (index >= args.Length)
                    {
                        throw new ArgumentOutOfRangeException(string.Format("Parameter '@{0}' specified but only {1} parameters supplied (in `{2}`)", index, args.Length, sql));
                    }
                    // A list argument is bound as one parameter, while PetaPoco expands an
                    // IEnumerable other than a string or byte array into a comma-separated run of
                    // parameters, as used in IN (@0).
                    value = args[index];
                }
                else
                {
                    var property = args.Where(a => a != null).Select(a => a.GetType().GetProperty(name)).FirstOrDefault(p => p != null);
                    if (property == null)
                    {
                        throw new ArgumentException(string.Format("Parameter '@{0}' specified but none of the passed arguments have a property with this name (in '{1}')", name, sql));
                    }
                    value = property.GetValue(args.First(a => a != null && a.GetType().GetProperty(name) != null));
                }
                values.Add(value);
                return "@p" + (values.Count - 1);
            });

            for (var i = 0; i < values.Count; i++)
            {
                var parameter = cmd.CreateParameter();
                parameter.ParameterName = "@p" + i;
                var value = values[i];
                parameter.Value = value == null ? DBNull.Value : value.GetType().IsEnum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }

        private static bool IsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal) || type == typeof(byte[]);
        }

        private static Func<IDataReader, object> GetMapper(Type type, IDataReader reader)
        {
            if (IsScalar(type))
            {
                return r => ConvertValue(r.GetValue(0), type, false);
            }

            var pocoData = PocoData.ForType(type);
            var fields = new List<Tuple<int, PocoColumn>>();
            for (var i = 0; i < reader.FieldCount; i++)
            {
                PocoColumn column;
                if (pocoData.Columns.TryGetValue(reader.GetName(i), out column))
                {
                    fields.Add(Tuple.Create(i, column));
                }
            }

            return r =>
            {
                var poco = Activator.CreateInstance(type, true);
                foreach (var field in fields)
                {
                    var value = r.GetValue(field.Item1);
                    if (value != DBNull.Value)
                    {
                        var property = field.Item2.PropertyInfo;
                        property.SetValue(poco, ConvertValue(value, property.PropertyType, field.Item2.ForceToUtc));
                    }
                }
                return poco;
            };
        }

        /// <summary>
        /// SQLite's INTEGER/REAL/TEXT values to the POCO's type; NULL gives the type's default.
        /// </summary>
        private static object ConvertValue(object value, Type type, bool forceToUtc)
        {
            var targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value == DBNull.Value)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }

            object result;
            if (targetType.IsInstanceOfType(value))
            {
                result = value;
            }
            else if (targetType.IsEnum)
            {
                result = Enum.ToObject(targetType, value);
            }
            else if (targetType == typeof(DateTime) && value is string)
            {
                result = DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            }
            else
            {
                result = Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
            }

            if (forceToUtc && result is DateTime)
            {
                result = new DateTime(((DateTime)result).Ticks, DateTimeKind.Utc);
            }
            return result;
        }

        #endregion
    }
}
