/*
 * Task helpers for WPF code. ToTaskSchedulerAsync obtains a TaskScheduler bound to a Dispatcher's
 * synchronization context. The ContinueWithEx overloads wrap ContinueWith so that a faulted
 * antecedent is first passed to an IExceptionHandler, and only then handed to the caller's
 * continuation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace DALRIZO.DataStudio.Infrastructure
{
    public static class TaskExtensions
    {
        /// <summary>
        /// FromCurrentSynchronizationContext captures the context of whichever thread calls it, so
        /// it must run on the dispatcher's own thread to return a scheduler for that dispatcher.
        /// </summary>
        public static Task<TaskScheduler> ToTaskSchedulerAsync(this Dispatcher dispatcher, DispatcherPriority priority = DispatcherPriority.Send)
        {
            var tcs = new TaskCompletionSource<TaskScheduler>();

            // Already on the dispatcher thread: the scheduler is captured at once and the returned
            // task is already completed.
            if (dispatcher.CheckAccess())
            {
                var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
                tcs.SetResult(scheduler);
            }
            else
            {
                // From another thread the capture is queued onto the dispatcher at the given
                // priority, and the task completes only once the dispatcher runs it.
                var operation = dispatcher.BeginInvoke(new Action(() =>
                {
                    var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    tcs.SetResult(scheduler);
                }),
                priority);

                // If the queued operation is aborted before it runs, the task ends cancelled
                // rather than waiting forever.
                operation.Aborted += (s, e) => tcs.SetCanceled();
            }
            return tcs.Task;
        }


        /// <summary>
        /// Runs action even when the antecedent faulted, after logging it, so the action must check
        /// t itself, since reading t.Result or calling Wait rethrows. If token is cancelled first,
        /// or continuationOptions such as OnlyOnRanToCompletion exclude the antecedent's outcome,
        /// the continuation is cancelled, and neither logging nor the action runs.
        /// </summary>
        public static Task ContinueWithEx(this Task task, Action<Task> action, IExceptionHandler exceptionHandler, CancellationToken token, TaskScheduler scheduler = null, TaskContinuationOptions continuationOptions = TaskContinuationOptions.None)
        {
            return task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    exceptionHandler.LogTaskException(new[] { t });
                }

                action.Invoke(t);
            },
            token,
            continuationOptions,
            scheduler ?? TaskScheduler.Current);
        }

        public static Task ContinueWithEx<T>(this Task<T> task, Action<Task<T>> action, IExceptionHandler exceptionHandler, CancellationToken token, TaskScheduler scheduler = null, TaskContinuationOptions continuationOptions = TaskContinuationOptions.None)
        {
            return task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    // new[] { t } builds a Task<T>[], so overload resolution picks the generic
                    // LogTaskException<T>.
                    exceptionHandler.LogTaskException(new[] { t });
                }

                action.Invoke(t);
            },
            token,
            continuationOptions,
            scheduler ?? TaskScheduler.Current);
        }


        /// <summary>
        /// Same logging rule as the other overloads, but func's return value becomes the result of
        /// the returned Task&lt;TOut&gt;. An exception thrown by func faults that task and is not
        /// logged here.
        /// </summary>
        public static Task<TOut> ContinueWithEx<TIn, TOut>(this Task<TIn> task, Func<Task<TIn>, TOut> func, IExceptionHandler exceptionHandler, CancellationToken token, TaskScheduler scheduler = null, TaskContinuationOptions continuationOptions = TaskContinuationOptions.None)
        {
            return task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    exceptionHandler.LogTaskException(new[] { t });
                }

                return func.Invoke(t);
            },
            token,
            continuationOptions,
            scheduler ?? TaskScheduler.Current);
        }
    }
}
