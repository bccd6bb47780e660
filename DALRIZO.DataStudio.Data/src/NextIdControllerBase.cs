using System;
using System.Collections.Generic;
using System.Linq;

namespace DALRIZO.DataStudio.Data
{
    /// <summary>
    /// Hands out row ids per table from memory. Each registered table starts from its max(Id) in
    /// the database; GetNextId then counts up without touching the database. Thread-safe.
    /// </summary>
    public abstract class NextIdControllerBase
    {
        private readonly object m_Lock = new object();

        private readonly Dictionary<string, int> m_LastIds = new Dictionary<string, int>();

        /// <summary>
        /// Registers every table the ids are handed out for, through AddTable.
        /// </summary>
        protected abstract void PopulateDictionary(Func<string, int> getMaxId);

        /// <summary>
        /// The key is the table name, which is the class name.
        /// </summary>
        protected void AddTable<T>(Func<string, int> getMaxId)
        {
            var tableName = typeof(T).Name;
            m_LastIds[tableName] = getMaxId(tableName);
        }

        /// <summary>
        /// Reads the current maximum of every table again, e.g. after rows were deleted.
        /// </summary>
        public void RefreshDictionary(Func<string, int> getMaxId)
        {
            lock (m_Lock)
            {
                m_LastIds.Clear();
                PopulateDictionary(getMaxId);
            }
        }

        public int GetNextId<T>()
        {
            var tableName = typeof(T).Name;

            lock (m_Lock)
            {
                // A table that was never registered starts from 0, so its first id is 1.
                int lastId;
                m_LastIds.TryGetValue(tableName, out lastId);

                m_LastIds[tableName] = ++lastId;
                return lastId;
            }
        }

        public override string ToString()
        {
            lock (m_Lock)
            {
                return string.Join(", ", m_LastIds.Select(kvp => string.Format("{0}: {1}", kvp.Key, kvp.Value)));
            }
        }
    }
}
