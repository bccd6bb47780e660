using System;
using System.Collections.ObjectModel;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    /// <summary>
    /// A KeyedCollection whose key is taken from each item by a delegate.
    /// </summary>
    public class DelegateKeyedCollection<TKey, TItem> : KeyedCollection<TKey, TItem>
    {
        private readonly Func<TItem, TKey> m_GetKeyForItem;

        public DelegateKeyedCollection(Func<TItem, TKey> getKeyForItem)
        {
            if (getKeyForItem == null)
            {
                throw new ArgumentNullException("getKeyForItem");
            }
            m_GetKeyForItem = getKeyForItem;
        }

        protected override TKey GetKeyForItem(TItem item)
        {
            return m_GetKeyForItem(item);
        }
    }
}
