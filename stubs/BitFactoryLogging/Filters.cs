// Stand-in for BitFactory.Logging (LogEntryCategoryFilter, LogEntryFormatter),
// which is not served: only the members the code calls.
using System;
using System.Collections.Generic;

namespace BitFactory.Logging
{
    /// <summary>
    /// With allow = true only the added categories pass; with false they are the ones held back.
    /// </summary>
    public class LogEntryCategoryFilter
    {
        private readonly bool m_Allow;
        private readonly List<object> m_Categories = new List<object>();

        public LogEntryCategoryFilter(bool allow)
        {
            m_Allow = allow;
        }

        public void AddCategory(object category)
        {
            m_Categories.Add(category);
        }

        public bool ShouldLog(LogEntry entry)
        {
            return m_Categories.Contains(entry.Category) == m_Allow;
        }
    }

    public abstract class LogEntryFormatter
    {
        private readonly Logger.LoggingErrorHandler m_ErrorHandler;

        protected LogEntryFormatter(Logger.LoggingErrorHandler errorHandler)
        {
            m_ErrorHandler = errorHandler;
        }

        /// <summary>
        /// A formatting failure goes to the error handler and gives an empty string.
        /// </summary>
        public string Format(LogEntry entry)
        {
            try
            {
                return AsString(entry);
            }
            catch (Exception ex)
            {
                if (m_ErrorHandler != null)
                    m_ErrorHandler(this, ex);
                return string.Empty;
            }
        }

        protected abstract string AsString(LogEntry entry);
    }
}
