/*
 * Keeps an item together with an object derived from it through getRef, holding that object
 * strongly until ReleaseRef drops it while Item stays available.
 */
using System;

namespace DALRIZO.DataStudio.Model
{
    public class StrongRefHolder<T>
    {
        private object m_Ref;

        public T Item { get; private set; }

        public StrongRefHolder(T item, Func<T, object> getRef)
        {
            Item = item;
            m_Ref = getRef(item);
        }

        public void ReleaseRef()
        {
            if (m_Ref != null)
            {
                m_Ref = null;
            }
        }
    }
}
