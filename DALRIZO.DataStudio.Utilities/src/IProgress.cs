/*
 * Receives progress values of type T; the in modifier makes it contravariant.
 */
using System;

namespace DALRIZO.DataStudio.Utilities
{
    public interface IProgress<in T>
    {
        void Report(T value);
    }
}
