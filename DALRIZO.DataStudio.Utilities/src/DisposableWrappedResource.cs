using System;

namespace DALRIZO.DataStudio.Utilities
{
    /// <summary>
    /// Lends a resource for the span of a using block; Dispose hands it back through the release
    /// delegate, once.
    /// </summary>
    public class DisposableWrappedResource<T> : IDisposable
    {
        private Action<T> m_Release;

        public DisposableWrappedResource(T resource, Action<T> release)
        {
            DisposableResource = resource;
            m_Release = release;
        }

        public T DisposableResource { get; private set; }

        public void Dispose()
        {
            var release = m_Release;
            m_Release = null;
            if (release != null)
                release(DisposableResource);
        }
    }
}
