using System;
using System.Collections.Generic;

namespace DALRIZO.DataStudio.DataAccess
{
    /// <summary>
    /// Access to one SQLite database file; the members the data layer calls on Repository.
    /// </summary>
    public interface IRepository : IDisposable
    {
        void ExecuteNonQuery(string sql, params object[] args);

        T Single<T>(object primaryKey);

        /// <summary>
        /// Must stay beside Single&lt;T&gt;(object): without it a call with only the SQL text binds to the
        /// primary-key overload.
        /// </summary>
        T Single<T>(string sql, params object[] param);

        T SingleOrDefault<T>(string sql, params object[] args);

        IEnumerable<T> Query<T>();

        IEnumerable<T> Query<T>(string sql, params object[] args);

        IEnumerable<TTarget> Query<TTarget, TParent>(long parentId);

        long Count<T>();

        int Insert<T>(T poco);

        int Insert<T>(params object[] parameterValues);

        int Update<T>(T poco, object primaryKeyValue);

        int Delete<T>(T item);

        int GetMaxId(string tableName);

        void StartBulkInsert();

        void EndBulkInsert(bool rollback);

        Tuple<TResult, TResult> GetMinMax<TResult, TTarget, TParent>(string columnName, object partentId);

        void Vacuum();
    }
}
