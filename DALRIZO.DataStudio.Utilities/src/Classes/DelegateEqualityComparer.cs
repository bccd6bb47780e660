/*
 * An equality comparer for reference types that takes its equality test from a required delegate
 * and its hash from an optional one. It can be passed anywhere an IEqualityComparer is accepted,
 * such as dictionaries, hash sets or LINQ Distinct.
 */
using System;
using System.Collections.Generic;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    public class DelegateEqualityComparer<T> : EqualityComparer<T>
        where T : class
    {
        private readonly Func<T, T, bool> m_EquelsFunc;
        private readonly Func<T, int> m_GetHashCodeFunc;

        public DelegateEqualityComparer(Func<T, T, bool> equelsFunc, Func<T, int> getHashCodeFunc = null)
        {
            if (equelsFunc == null)
            {
                throw new ArgumentNullException("equelsFunc");
            }
            m_EquelsFunc = equelsFunc;
            m_GetHashCodeFunc = getHashCodeFunc;
        }

        public override bool Equals(T x, T y)
        {
            return m_EquelsFunc(x, y);
        }

        public override int GetHashCode(T obj)
        {
            // With no hash delegate, the object's own GetHashCode is used and null hashes to 0.
            return m_GetHashCodeFunc != null ? m_GetHashCodeFunc(obj) : obj != null ? obj.GetHashCode() : 0;
        }
    }
}
