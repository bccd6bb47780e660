using System;
using System.Threading;
using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Utilities.Extensions
{
    public static class TaskFactoryExtensions
    {
        public static Task Do(this TaskFactory factory, Action action)
        {
            return factory.StartNew(action);
        }

        public static Task Do(this TaskFactory factory, Action action, CancellationToken token)
        {
            return factory.StartNew(action, token);
        }

        public static Task<T> Do<T>(this TaskFactory factory, Func<T> function)
        {
            return factory.StartNew(function);
        }

        /// <summary>
        /// Completes when every task has completed; faults if any of them faulted.
        /// </summary>
        public static Task WhenAll(this TaskFactory factory, params Task[] tasks)
        {
            return Task.WhenAll(tasks);
        }

        public static Task CompletedTask(this TaskFactory factory)
        {
            return Task.FromResult<object>(null);
        }
    }
}
