using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.DataStudio.DataAccess.PetaPoco.Internal;

namespace DALRIZO.DataStudio.DataAccess
{
    /// <summary>
    /// The Database that Repository writes through, with the positional insert used for the bulk rows
    /// of an import and the bulk-insert transaction.
    /// </summary>
    public class DatabaseInserter : Database
    {
        private readonly IDbConnection m_Connection;
        private readonly ConcurrentDictionary<Type, string> m_InsertSql = new ConcurrentDictionary<Type, string>();

        public DatabaseInserter(IDbConnection connection)
            : base(connection)
        {
            m_Connection = connection;
        }

        /// <summary>
        /// Inserts one row of T's table from values given in the table's column order. Returns the new
        /// row's key.
        /// </summary>
        public object Insert<T>(params object[] parameterValues)
        {
            var sql = m_InsertSql.GetOrAdd(typeof(T), t => string.Format("INSERT INTO {0} VALUES ({1})",
                                                                       PocoData.ForType(t).TableInfo.TableName,
                                                                       string.Join(",", parameterValues.Select((v, i) => "@" + i))));
            Execute(sql, parameterValues);
            return ((SQLiteConnection)m_Connection).LastInsertRowId;
        }

        /// <summary>
        /// Opens the transaction that EndBulkInsert commits or rolls back.
        /// </summary>
        public void StartBulkInsert()
        {
            BeginTransaction();
        }

        public void EndBulkInsert(bool rollback)
        {
            if (rollback)
            {
                AbortTransaction();
            }
            else
            {
                CompleteTransaction();
            }
        }
    }
}
