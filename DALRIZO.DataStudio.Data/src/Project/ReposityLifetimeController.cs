using System;
using System.Collections.Generic;
using System.Threading;
using DALRIZO.DataStudio.DataAccess;
using DALRIZO.DataStudio.Utilities;

namespace DALRIZO.DataStudio.Data.Project
{
    /// <summary>
    /// Lends repositories of one project. Each GetResource opens its own repository, so calls may
    /// nest and run at the same time; disposing the wrapper disposes that repository. Dispose
    /// closes every repository still lent out.
    /// </summary>
    public class ReposityLifetimeController : IDisposable
    {
        private readonly Func<IRepository> m_Factory;
        private readonly CancellationToken m_Token;
        private readonly HashSet<IRepository> m_Lent = new HashSet<IRepository>();

        public ReposityLifetimeController(Func<IRepository> factory, CancellationToken token)
        {
            m_Factory = factory;
            m_Token = token;
        }

        public DisposableWrappedResource<IRepository> GetResource()
        {
            m_Token.ThrowIfCancellationRequested();

            var repository = m_Factory();
            lock (m_Lent)
            {
                m_Lent.Add(repository);
            }

            return new DisposableWrappedResource<IRepository>(repository, Release);
        }

        private void Release(IRepository repository)
        {
            lock (m_Lent)
            {
                m_Lent.Remove(repository);
            }

            repository.Dispose();
        }

        public void Dispose()
        {
            List<IRepository> lent;
            lock (m_Lent)
            {
                lent = new List<IRepository>(m_Lent);
                m_Lent.Clear();
            }

            foreach (var repository in lent)
            {
                repository.Dispose();
            }
        }
    }
}
