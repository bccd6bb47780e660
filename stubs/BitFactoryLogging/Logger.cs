// Stand-in for BitFactory.Logging (Logger, CompositeLogger, LogEntry), which is not served:
// only the members the code calls.
using System;
using System.Collections.Generic;

namespace BitFactory.Logging
{
    public class LogEntry
    {
        public LogEntry(object category, object message)
        {
            Date = DateTime.Now;
            Category = category;
            Message = message == null ? string.Empty : message.ToString();
        }

        public DateTime Date { get; private set; }

        public object Category { get; private set; }

        public string Message { get; private set; }
    }

    /// <summary>
    /// Passes an entry through the Filter, formats it with the Formatter and writes it.
    /// </summary>
    public abstract class Logger
    {
        public delegate void LoggingErrorHandler(object sender, Exception exception);

        public LogEntryCategoryFilter Filter { get; set; }

        public LogEntryFormatter Formatter { get; set; }

        public bool LogInfo(object category, object message)
        {
            return Log(new LogEntry(category, message));
        }

        public bool LogWarning(object category, object message)
        {
            return Log(new LogEntry(category, message));
        }

        public bool LogError(object category, object message)
        {
            return Log(new LogEntry(category, message));
        }

        public bool Log(LogEntry entry)
        {
            if (Filter != null && !Filter.ShouldLog(entry))
                return false;
            return WriteEntry(entry);
        }

        protected abstract bool WriteEntry(LogEntry entry);
    }

    public class CompositeLogger : Logger
    {
        private readonly List<Logger> m_Loggers = new List<Logger>();

        /// <summary>
        /// Called while the logger is built, before any entry is written.
        /// </summary>
        public void AddLogger(string name, Logger logger)
        {
            m_Loggers.Add(logger);
        }

        protected override bool WriteEntry(LogEntry entry)
        {
            var logged = false;
            foreach (var logger in m_Loggers)
                logged |= logger.Log(entry);
            return logged;
        }
    }
}
