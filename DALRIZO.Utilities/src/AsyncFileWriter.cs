/*
 * Appends strings to one file on a background thread, so callers never wait on disk I/O.
 * EnqueueTask adds a string to a locked queue and signals an auto-reset event. The worker waits on
 * that event, then drains the queue in FIFO order with File.AppendAllText until it is empty.
 * Dispose requests cancellation and sets the event, so a waiting worker wakes and exits. The
 * completion handler then closes the event and disposes the worker, or restarts the worker after a
 * write error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace DALRIZO.Utilities {

    public class AsyncFileWriter : IDisposable {

        #region Private Fields

        private readonly string m_Filename;
        /// <summary>
        /// Shared by callers of EnqueueTask and the worker thread; every access goes through
        /// m_TaskQueueLock.
        /// </summary>
        private readonly Queue<string> m_TaskQueue;
        private readonly object m_TaskQueueLock = new object();
        private readonly int m_MaxQueueSize;
        /// <summary>
        /// Auto-reset, so one Set releases one WaitOne. Several Sets before the worker waits
        /// collapse into a single wake-up, which is why the worker drains the whole queue each
        /// time.
        /// </summary>
        private EventWaitHandle m_TaskWaitHandle;
        private BackgroundWorker m_BackgroundWorker;

        private bool m_Disposed;

        #endregion // Private Fields


        #region Construction / Destruction

        public AsyncFileWriter(string filename, int maxQueueSize) {
            m_Filename = filename;
            m_MaxQueueSize = maxQueueSize;
            m_TaskQueue = new Queue<string>(maxQueueSize);
            m_TaskWaitHandle = new AutoResetEvent(false);
            m_BackgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            m_BackgroundWorker.DoWork += OnBackgroundWorkerDoWork;
            m_BackgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
            // The worker starts at once, so the instance accepts EnqueueTask as soon as the
            // constructor returns.
            m_BackgroundWorker.RunWorkerAsync();
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) {
            if (!m_Disposed) {
                if (disposing) {
                    if (m_BackgroundWorker != null && m_BackgroundWorker.IsBusy) { m_BackgroundWorker.CancelAsync(); }
                    // Wakes a worker blocked in WaitOne so it can see CancellationPending and
                    // leave its loop.
                    if (m_TaskWaitHandle != null) { m_TaskWaitHandle.Set(); }
                }
            }
            m_Disposed = true;
        }

        ~AsyncFileWriter() {
            Dispose(false);
        }

        #endregion // Construction / Destruction


        public void EnqueueTask(string data) {
            lock (m_TaskQueueLock) {
                // Throws only once the queue already holds more than the limit: with maxQueueSize
                // 3, a fourth string is accepted (Count is 3) and a fifth throws (Count is 4).
                if (m_TaskQueue.Count > m_MaxQueueSize) {
                    throw new InvalidOperationException("Unable to perform file-write operation due to task queue overflow.");
                }
                m_TaskQueue.Enqueue(data);
            }

            // Signalled after the lock is released, so the worker can take the lock at once to
            // dequeue.
            m_TaskWaitHandle.Set();
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e) {
            while (m_BackgroundWorker != null && !m_BackgroundWorker.CancellationPending) {
                m_TaskWaitHandle.WaitOne();

                // Drains until the queue is empty or cancellation is requested; strings still
                // queued when cancellation is seen are not written.
                while (!m_BackgroundWorker.CancellationPending) {
                    string data = null;
                    lock (m_TaskQueueLock) {
                        if (m_TaskQueue.Count > 0) {
                            data = m_TaskQueue.Dequeue();
                        }
                    }

                    // A null string ends the drain and the worker waits again, whether it came
                    // from an empty queue or was passed to EnqueueTask.
                    if (data == null) break;
                    // Each string opens, appends to and closes the file; an exception here ends
                    // DoWork and reaches OnRunWorkerCompleted as e.Error.
                    File.AppendAllText(m_Filename, data);
                }
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Runs once the worker loop has exited. After a write error the worker starts again
            // so strings still queued get written; otherwise it releases the handle and the worker.
            if (e.Error != null && !m_Disposed) {
                m_TaskWaitHandle.Set();
                m_BackgroundWorker.RunWorkerAsync();
                return;
            }
            m_TaskWaitHandle.Close();
            m_TaskWaitHandle = null;
            m_BackgroundWorker.Dispose();
            m_BackgroundWorker = null;
        }
    }
}
