using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Tests
{
    /// <summary>
    /// The program's UI thread as the data layer sees it: one thread running a message loop, whose
    /// SynchronizationContext gives UiTaskScheduler as ShellView makes it
    /// (TaskScheduler.FromCurrentSynchronizationContext()). Work that blocks this thread on work
    /// queued behind it never ends, so the tests wait with a time-out and fail instead of hanging.
    /// </summary>
    internal sealed class UiThread : SynchronizationContext, IDisposable
    {
        public static readonly TimeSpan TimeOut = TimeSpan.FromSeconds(30);
        private readonly BlockingCollection<Action> m_Messages = new BlockingCollection<Action>();

        public UiThread()
        {
            var scheduler = new TaskCompletionSource<TaskScheduler>();
            new Thread(() =>
            {
                SetSynchronizationContext(this);
                scheduler.SetResult(TaskScheduler.FromCurrentSynchronizationContext());
                foreach (var message in m_Messages.GetConsumingEnumerable())
                    message();
            }) { IsBackground = true, Name = "UI" }.Start();
            Scheduler = scheduler.Task.Result;
        }

        public TaskScheduler Scheduler { get; private set; }

        public override void Post(SendOrPostCallback callback, object state)
        {
            m_Messages.Add(() => callback(state));
        }

        public void Dispose()
        {
            m_Messages.CompleteAdding();
        }
    }

    internal static class TaskTimeOut
    {
        /// <summary>Waits for the task, and throws a TimeoutException if it has not ended within UiThread.TimeOut.</summary>
        public static void WaitOrTimeOut(this Task task)
        {
            if (!task.Wait(UiThread.TimeOut))
                throw new TimeoutException("The task did not end within " + UiThread.TimeOut + ": the UI thread may be blocked.");
        }

        public static T ResultOrTimeOut<T>(this Task<T> task)
        {
            task.WaitOrTimeOut();
            return task.Result;
        }
    }
}
