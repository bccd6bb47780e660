using System;
using System.Collections.Generic;
using System.Linq;

namespace DALRIZO.DataStudio.Utilities.Extensions
{
    /// <summary>
    /// These helpers take an explicit comparer instead of relying on the item's own Equals.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Returns true only when no equal item already exists and the item was added.
        /// </summary>
        public static bool AddDistinct<T>(this ICollection<T> collection, T item, IEqualityComparer<T> equalityComparer)
            where T : class
        {
            var any = collection.Contains(item, equalityComparer);
            if (!any)
            {
                collection.Add(item);
                return true;
            }
            return false;
        }

        public static bool Remove<T>(this ICollection<T> collection, T item, IEqualityComparer<T> equalityComparer)
            where T : class
        {
            // Only the first match is removed. Because a null match is read as "not found", a null
            // item is never removed.
            var find = collection.FirstOrDefault(t => equalityComparer.Equals(t, item));
            return find != null && collection.Remove(find);
        }

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire <see cref="System.Collections.Generic.IList{T}"/>.
        /// </summary>
        /// <param name="list">The list that is seach.</param>
        /// <param name="item">The object to locate in the <see cref="System.Collections.Generic.IList{T}"/>. The value can be null for reference types.</param>
        /// <param name="equalityComparer">The <see cref="System.Collections.Generic.IEqualityComparer{T}"/> implementation to use when comparing items.</param>
        /// <returns>The zero-based index of the first occurrence of item within the entire <see cref="System.Collections.Generic.IList{T}"/>, if found; otherwise, -1.</returns>
        public static int IndexOf<T>(this IList<T> list, T item, IEqualityComparer<T> equalityComparer)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (equalityComparer.Equals(list[i], item))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
