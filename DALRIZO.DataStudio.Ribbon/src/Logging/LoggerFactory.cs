/*
 * Builds the application's logger: a CompositeLogger holding three rolling file loggers, one each
 * for the "error", "app" and "debug" log entry categories. All three write into
 * IApplicationResources.LogFilesFolder under file names prefixed with the machine name. They roll
 * over at the same size threshold and stamp entries with TimestampLogEntryFormatter. Each Create
 * call builds new logger instances.
 */
using System;
using System.Diagnostics;
using System.IO;

using BitFactory.Logging;

using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Ribbon.Logging
{
    public class LoggerFactory
    {
        private readonly IApplicationResources m_ApplicationResources;
        private string m_MachineName;

        public LoggerFactory(IApplicationResources applicationResources)
        {
            m_ApplicationResources = applicationResources;
            // Computed once, so every file created by this factory shares the same prefix.
            m_MachineName = Environment.MachineName.ToValidFilename();
        }

        public Logger Create()
        {
            var composite = new CompositeLogger();
            composite.AddLogger("Exception Logger", CreateExceptionLogger());
            composite.AddLogger("Application Logger", CreateApplicationLogger());
            composite.AddLogger("Debug Logger", CreateDebugLogger());
            return composite;
        }

        private Logger CreateExceptionLogger()
        {
            // The "{0}" inside the second argument is inserted as literal text and is not
            // formatted here. For a machine named PC1 the mask becomes "PC1_Error_{0}.log", which
            // leaves the placeholder for RollOverSizeStrategy.
            string fileMask = string.Format("{0}_{1}", m_MachineName, "Error_{0}.log");
            string filename = Path.Combine(m_ApplicationResources.LogFilesFolder, fileMask);
            var rollOverStrategy = new RollingFileLogger.RollOverSizeStrategy(filename, 10000000);
            // The filter is given only the "error" category, so this file receives entries of that
            // category. The other two loggers differ only in category and file name.
            var logEntryCategoryFilter = new LogEntryCategoryFilter(true);
            logEntryCategoryFilter.AddCategory("error");
            var formatter = new TimestampLogEntryFormatter();
            return new RollingFileLogger(rollOverStrategy) { Filter = logEntryCategoryFilter, Formatter = formatter };
        }

        private Logger CreateApplicationLogger()
        {
            string fileMask = string.Format("{0}_{1}", m_MachineName, "Application_{0}.log");
            string filename = Path.Combine(m_ApplicationResources.LogFilesFolder, fileMask);
            var rollOverStrategy = new RollingFileLogger.RollOverSizeStrategy(filename, 10000000);
            var logEntryCategoryFilter = new LogEntryCategoryFilter(true);
            logEntryCategoryFilter.AddCategory("app");
            var formatter = new TimestampLogEntryFormatter();
            return new RollingFileLogger(rollOverStrategy) { Filter = logEntryCategoryFilter, Formatter = formatter };
        }

        private Logger CreateDebugLogger()
        {
            string fileMask = string.Format("{0}_{1}", m_MachineName, "Debug_{0}.log");
            string filename = Path.Combine(m_ApplicationResources.LogFilesFolder, fileMask);
            var rollOverStrategy = new RollingFileLogger.RollOverSizeStrategy(filename, 10000000);
            var logEntryCategoryFilter = new LogEntryCategoryFilter(true);
            logEntryCategoryFilter.AddCategory("debug");
            var formatter = new TimestampLogEntryFormatter();
            return new RollingFileLogger(rollOverStrategy) { Filter = logEntryCategoryFilter, Formatter = formatter };
        }
    }
}
