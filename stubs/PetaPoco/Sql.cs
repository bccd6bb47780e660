// Stand-in for PetaPoco's Sql and Page<T> (embedded copy, renamed namespace), which is not served: only as far as the callers' signatures need them.
using System.Collections.Generic;

namespace DALRIZO.DataStudio.DataAccess.PetaPoco
{
    /// <summary>
    /// A SQL text with its arguments.
    /// </summary>
    public class Sql
    {
        public Sql(string sql, params object[] args)
        {
            SQL = sql;
            Arguments = args;
        }

        public string SQL { get; private set; }

        public object[] Arguments { get; private set; }
    }

    /// <summary>
    /// One page of a query result.
    /// </summary>
    public class Page<T>
    {
        public long CurrentPage { get; set; }

        public long ItemsPerPage { get; set; }

        public long TotalItems { get; set; }

        public List<T> Items { get; set; }
    }
}
