using System;
using System.Windows.Threading;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    /// <summary>
    /// A wrapper around a delegate which will always run on the supplied <see cref="Dispatcher"/>.
    /// </summary>
    /// <typeparam name="T">Specifies the type of the progress report value.</typeparam>
    public class DispatchingDelegateProgress<T> : IProgress<T>
    {
        private readonly Dispatcher m_Dispatcher;
        private readonly Action<T> m_Report;

        /// <summary>
        /// Initializes a new instance of the <see cref="DispatchingDelegateProgress{T}"/> class.
        /// </summary>
        /// <param name="report">The handler for progress reports.</param>
        /// <exception cref="System.ArgumentNullException">report</exception>
        public DispatchingDelegateProgress(Action<T> report)
        {
            if (report == null)
            {
                throw new ArgumentNullException("report");
            }
            // The dispatcher is taken from the thread that builds the object, so it must be
            // created on the UI thread.
            m_Dispatcher = Dispatcher.CurrentDispatcher;
            m_Report = report;
        }

        /// <inheritdoc />
        public void Report(T value)
        {
            // On the owning thread the report runs synchronously. From any other thread it is
            // queued and returns at once, so reports may arrive later than they were made.
            if (m_Dispatcher.CheckAccess())
            {
                m_Report(value);
            }
            else
            {
                m_Dispatcher.BeginInvoke(m_Report, value);
            }
        }
    }
}
