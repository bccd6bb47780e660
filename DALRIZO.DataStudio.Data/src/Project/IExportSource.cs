/*
 * Read access used by exporters: raw queries, children of a parent row, and single-row lookups.
 */
using System.Collections.Generic;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Data.Project
{
    public interface IExportSource
    {
        IEnumerable<T> Select<T>(string query, params object[] args);

        /// <summary>
        /// Returns the rows of T whose parent of type TParent has the given id.
        /// </summary>
        IEnumerable<T> SelectChildren<T, TParent>(long parentId);

        T Single<T>(string query, params object[] args);

        T Single<T>(long id);
    }
}
