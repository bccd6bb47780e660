// Stand-in for BitFactory.Logging (Logger, CompositeLogger, LogEntry), which is not served:
// only the members the code calls.
using System;
using System.Collections.Generic;

namespace BitFactory.Logging
{
    public enum LogSeverity
    {
        Info,
        Warning,
        Error
    }

    public class LogEntry
    {
        public LogEntry(LogSeverity severity, object category, object message)
        {
            Date = DateTime.Now;
            Severity = severity;
            Category = category;
            Message = message == null ? string.Empty : message.ToString();
        }

        public DateTime Date { get; private set; }

        public LogSeverity Severity { get; private set; }

        public object Category { get; private set; }

        public string Message { get; private set; }
    }

    /// <summary>
    /// Passes an entry through the Filter, formats it with the Formatter and writes it.
    /// </summary>
    public abstract class Logger
    {
        public delegate void LoggingErrorHandler(object sender, Exception exception);

        public LogEntryFilter Filter { get; set; }

        public LogEntryFormatter Formatter { get; set; }

        public bool LogInfo(object category, object message)
        {
            return Log(new LogEntry(LogSeverity.Info, category, message));
        }

        public bool LogWarning(object category, object message)
        {
            return Log(new LogEntry(LogSeverity.Warning, category, message));
        }

        public bool LogError(object category, object message)
        {
            return Log(new LogEntry(LogSeverity.Error, category, message));
        }

        public bool Log(LogEntry entry)
        {
            if (Filter != null && !Filter.ShouldLog(entry))
                return false;
            return WriteEntry(entry);
        }

        protected string FormatEntry(LogEntry entry)
        {
            return Formatter != null
                ? Formatter.Format(entry)
                : string.Format("{0:o}\t{1}\t{2}", entry.Date, entry.Severity, entry.Message);
        }

        protected abstract bool WriteEntry(LogEntry entry);
    }

    public class CompositeLogger : Logger
    {
        private readonly Dictionary<string, Logger> m_Loggers = new Dictionary<string, Logger>();

        public void AddLogger(string name, Logger logger)
        {
            lock (m_Loggers)
                m_Loggers[name] = logger;
        }

        protected override bool WriteEntry(LogEntry entry)
        {
            Logger[] loggers;
            lock (m_Loggers)
                loggers = new List<Logger>(m_Loggers.Values).ToArray();
            var logged = false;
            foreach (var logger in loggers)
                logged |= logger.Log(entry);
            return logged;
        }
    }
}
