// Stand-in for Nevron's element collections, which is not served: plain lists that hold their items.
using System.Collections;
using System.Collections.Generic;

namespace Nevron.Chart
{
    public class NCollection<T> : IEnumerable<T>
    {
        private readonly List<T> m_Items = new List<T>();

        public int Count
        {
            get { return m_Items.Count; }
        }

        public int Add(object item)
        {
            m_Items.Add((T)item);
            OnAdded((T)item);
            return m_Items.Count - 1;
        }

        public bool Contains(object item)
        {
            return item is T && m_Items.Contains((T)item);
        }

        public void Remove(object item)
        {
            if (item is T)
                m_Items.Remove((T)item);
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        protected virtual void OnAdded(T item)
        {
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
