using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.DataStudio.DataAccess.PetaPoco.Internal;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.DataAccess.Repository
{
    /// <summary>
    /// Holds one open connection from construction until Dispose. All instance members run on it.
    /// </summary>
    public class Repository : IRepository, IDisposable
    {

        private IDbConnection m_Connection;
        private readonly DatabaseInserter m_Database;

        public Repository(string sqlitefile)
        {

            // The connection is opened and tuned before DatabaseInserter is built on it.
            m_Connection = GetDbConnection(sqlitefile);
            m_Database = new DatabaseInserter(m_Connection);
        }

        #region Static Functions

        /// <summary>
        /// Executes the specified SQL scalar command
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static object ExecuteScalarCommand(string path, string sql)
        {
            using (var connection = GetConnection(path))
            {
                connection.Open();
                var cmd = connection.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Executes a non query type command
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string path, string sql)
        {

            using (var connection = GetConnection(path))
            {
                connection.Open();
                var cmd = connection.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
        }

        public void ExecuteNonQuery(string sql, params object[] args)
        {
            m_Database.Execute(sql, args);
        }


        #region Standard
        /// <summary>
        /// Returns a row from the table by the ID key
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="primaryKey"></param>
        /// <returns></returns>
        public T Single<T>(object primaryKey = null)
        {
            var pocoData = PocoData.ForType(typeof(T));

            string sql = "SELECT * FROM " + pocoData.TableInfo.TableName;

            if (primaryKey != null)
            {
                // Assumes the key column is literally "id", whatever the POCO maps as its primary
                // key.
                sql += " where id = @0";
                return m_Database.Query<T>(sql, primaryKey).SingleOrDefault();
            }

            // With no key this reads the whole table. SingleOrDefault returns default for zero
            // rows and throws when there is more than one.
            return m_Database.Query<T>(sql).SingleOrDefault();
        }

        /// <summary>
        /// A call with no arguments binds here, not to the optional-parameter overload above,
        /// because C# prefers the candidate that needs no defaults filled in.
        /// </summary>
        public T Single<T>()
        {
            // ReSharper disable PossibleMultipleEnumeration
            return Query<T>().SingleOrDefault();
            // ReSharper restore PossibleMultipleEnumeration
        }

        public T SingleOrDefault<T>(string sql, params object[] args)
        {
            return m_Database.SingleOrDefault<T>(sql, args);
        }

        /// <summary>
        /// Provides an unqueried Querable for generic types
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public IEnumerable<T> Query<T>()
        {
            var allQuery = GetAllQuerySql<T>();

            // PetaPoco's Query streams rows lazily, so the command runs only when the result is
            // enumerated. Fetch materialises it into a list.
            return m_Database.Query<T>(allQuery);
        }

        public long Count<T>()
        {
            var allQuery = GetAllQuerySql<T>(true);

            // count(*) always returns exactly one row, even for an empty table.
            return m_Database.Query<long>(allQuery).Single();
        }

        public IEnumerable<TTarget> Query<TTarget, TParent>(long parentId)
        {
            var allQuery = GetAllQuerySql<TTarget, TParent>();

            return m_Database.Query<TTarget>(allQuery, parentId);
        }

        public long Count<TTarget, TParent>(long parentId)
        {
            var allQuery = GetAllQuerySql<TTarget, TParent>(true);

            return m_Database.Query<long>(allQuery, parentId).Single();
        }

        /// <summary>
        /// Provides an unqueried Querable for generic types by specifying the SQL
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public IEnumerable<T> Query<T>(string sql, params object[] args)
        {
            return (m_Database.Query<T>(sql, args));
        }

        /// <summary>
        /// Provides a Fetched set (or a full query set) for the type passed
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> Fetch<T>()
        {
            // ReSharper disable PossibleMultipleEnumeration
            return Query<T>().ToList();
            // ReSharper restore PossibleMultipleEnumeration
        }

        public List<TPassType> Fetch<TPassType>(string sql, params object[] args)
        {
            return (m_Database.Fetch<TPassType>(sql, args));
        }

        // petapoco Pages
        public Page<TPassType> PagedQuery<TPassType>(long pageNumber, long itemsPerPage, string sql, params object[] args)
        {
            return (m_Database.Page<TPassType>(pageNumber, itemsPerPage, sql, args));
        }

        public Page<TPassType> PagedQuery<TPassType>(long pageNumber, long itemsPerPage, Sql sql)
        {
            return (m_Database.Page<TPassType>(pageNumber, itemsPerPage, sql));
        }

        // Insert and Update Functions

        /// <summary>
        /// Inserts the passed row.  Returns the new primary key value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="poco"></param>
        /// <returns></returns>
        public int Insert<T>(T poco)
        {
            // Convert.ToInt32 throws OverflowException when the new key exceeds the int range.
            return Convert.ToInt32(m_Database.Insert(poco));
        }

        /// <summary>
        /// Inserts a row built from the passed values.  Returns the new primary key value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public int Insert<T>(params object[] parameterValues)
        {
            return Convert.ToInt32(m_Database.Insert<T>(parameterValues));
        }

        /// <summary>
        /// Inserts a row, with custom table name, primary key name, auto incrementing flag
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="primaryKeyName"></param>
        /// <param name="autoIncrement"></param>
        /// <param name="poco"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public int Insert<T>(string tableName, string primaryKeyName, bool autoIncrement, T poco)
        {
            return Convert.ToInt32(((Database)m_Database).Insert(tableName, primaryKeyName, autoIncrement, poco));
        }

        /// <summary>
        /// Inserts a row, to a custom table name and primary key name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="poco"></param>
        /// <param name="tableName"></param>
        /// <param name="primaryKeyName"></param>
        /// <returns></returns>
        public int Insert<T>(string tableName, string primaryKeyName, T poco)
        {
            return Convert.ToInt32(((Database)m_Database).Insert(tableName, primaryKeyName, poco));
        }

        /// <summary>
        /// Updates the passed row, updates all columns.  Returns a rows-affected value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="poco"></param>
        /// <returns></returns>
        public int Update<T>(T poco)
        {
            return m_Database.Update(poco);
        }

        /// <summary>
        /// Updates the passed row, updates all columns.  Returns a rows-affected value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="poco"></param>
        /// <param name="primaryKeyValue"></param>
        /// <returns></returns>
        public int Update<T>(T poco, object primaryKeyValue)
        {
            return m_Database.Update(poco, primaryKeyValue);
        }

        /// <summary>
        /// Updates a row, with custom table name, and custom primary key name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="poco"></param>
        /// <param name="primaryKeyName"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public int Update<T>(string tableName, string primaryKeyName, T poco)
        {
            return m_Database.Update(tableName, primaryKeyName, poco);
        }

        /// <summary>
        /// Updates a POCO based on the columns passed
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="poco"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public int Update<T>(T poco, IEnumerable<string> columns)
        {
            return m_Database.Update(poco, columns);
        }

        // Delete Functions

        /// <summary>
        /// Deletes the passed row.  Returns a rows-affected value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        public int Delete<T>(T item)
        {
            return m_Database.Delete(item);
        }

        /// <summary>
        /// Deletes the row with the passed primary key.  Returns a rows-affected value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public int Delete<T>(object primaryKey)
        {
            return m_Database.Delete<T>(primaryKey);
        }
        #endregion

        public int GetMaxId(string tableName)
        {
            // Wraps the name in double quotes and doubles any embedded quote, so my"tab becomes
            // "my""tab". A null name becomes the empty identifier.
            var quotedTableName = "\"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\"";
            // COALESCE gives 0 when the table has no rows. The column must be named Id.
            return m_Database.Query<int>("select COALESCE(MAX(Id),0) from " + quotedTableName).FirstOrDefault();
        }

        /// <summary>
        /// Each call must be paired with EndBulkInsert on this repository.
        /// </summary>
        public void StartBulkInsert()
        {
            m_Database.StartBulkInsert();
        }

        public void EndBulkInsert(bool rollback)
        {
            m_Database.EndBulkInsert(rollback);
        }

        public Tuple<TResult, TResult> GetMinMax<TResult, TTarget, TParent>(string columnName, object partentId)
        {
            var targetType = PocoData.ForType(typeof(TTarget));
            var partentType = PocoData.ForType(typeof(TParent));

            // columnName is placed into the SQL as-is, so it must be a column name or expression.
            // For column "Value", target table "Samples" and parent table "Projects" the fragment
            // is "(Value) FROM Samples WHERE Projects_id = @id;", giving "SELECT MIN(Value) FROM
            // ...".
            var fragment = string.Format(@"({0}) FROM {1} WHERE {2} = @id;",
                                                      columnName,
                                                      targetType.TableInfo.TableName,
                                                      partentType.TableInfo.TableName + "_id");

            var sqlMin = string.Format("SELECT {0}{1}", "MIN", fragment);
            var sqlMax = string.Format("SELECT {0}{1}", "MAX", fragment);
            // The anonymous object's property name binds to the named parameter @id in the
            // fragment.
            var parameter = new { id = partentId };
            var resultMin = m_Database.Single<TResult>(sqlMin, parameter);
            var resultMax = m_Database.Single<TResult>(sqlMax, parameter);

            return Tuple.Create(resultMin, resultMax);
        }

        public void Vacuum()
        {
            // SQLite refuses VACUUM inside an open transaction, so this must not run between
            // StartBulkInsert and EndBulkInsert.
            m_Connection.ExecuteNonQuery("VACUUM");
        }

        #endregion

        #region Non Interface Implemented Public Methods
        public T Single<T>(string sql, params object[] param)
        {
            return m_Database.Query<T>(sql, param).SingleOrDefault();
        }

        #endregion

        #region Private methods

        private static void SetPragmaSettings(IDbConnection connection)
        {
            connection.ExecuteNonQuery("PRAGMA foreign_keys=ON;");
            // No fsync on writes and an in-memory rollback journal trade durability for write
            // speed. A crash or power loss during a write can leave the file inconsistent.
            connection.ExecuteNonQuery("PRAGMA synchronous=OFF;");
            connection.ExecuteNonQuery("PRAGMA journal_mode=MEMORY;");
            connection.ExecuteNonQuery("PRAGMA page_size=65000;");
        }

        private static SQLiteConnection GetConnection(string path)
        {
            // DateTime values read through this connection are marked as UTC.
            var builder = new SQLiteConnectionStringBuilder
            {
                DataSource = path,
                DateTimeKind = DateTimeKind.Utc,
            };

            return new SQLiteConnection(builder.ConnectionString);
        }

        private static string GetAllQuerySql<TTarget, TParent>(bool onlyCount = false)
        {
            var fragment = GetAllQuerySql<TTarget>(onlyCount);

            var row = PocoData.ForType(typeof(TParent));
            // The foreign key column is the parent table name plus "_id", e.g. "Projects_id". The
            // parent id is bound to @0.
            return string.Format("{0} WHERE {1}_id = @0", fragment, row.TableInfo.TableName);
        }

        private static string GetAllQuerySql<TTarget>(bool onlyCount = false)
        {
            var row = PocoData.ForType(typeof(TTarget));
            var countColumn = onlyCount ? "count(*)" : "*";
            // Counting yields "SELECT count(*) FROM Samples", otherwise "SELECT * FROM Samples".
            return string.Format("SELECT {0} FROM {1}", countColumn, row.TableInfo.TableName);
        }

        private static SQLiteConnection GetDbConnection(string projectFileName)
        {
            var connection = GetConnection(projectFileName);
            connection.Open();
            SetPragmaSettings(connection);

            return connection;
        }

        #endregion

        #region IDisposable Pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Repository()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases the connection. The finalizer path leaves
            // it, since managed objects may already be finalized then. Nulling the field makes a
            // second call do nothing.
            if (disposing)
            {
                if (m_Connection != null)
                {
                    m_Connection.Dispose();
                    m_Connection = null;
                }
            }
        }
        #endregion IDisposable Pattern
    }
}
