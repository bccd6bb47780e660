/*
 * Forwards application log calls to a BitFactory Logger, formatting each message with
 * string.Format before it is written. A flag fixed at construction decides whether debug messages
 * are logged at all and whether each message is also echoed to the console with a level prefix.
 */
using System;
using BitFactory.Logging;
using DALRIZO.DataStudio.Infrastructure;
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Ribbon.Logging
{
    public class LogManager : ILogger
    {
        private readonly Logger m_Logger;
        private readonly bool m_DebugLogging;

        public LogManager(Logger logger, bool debugLogging)
        {
            m_Logger = logger;
            m_DebugLogging = debugLogging;
        }

        public void Debug(string message, params object[] args)
        {
            // With debug logging off, debug messages are dropped before formatting, so they reach
            // neither the logger nor the console.
            if (!m_DebugLogging)
                return;
            // Placeholders such as {0} need matching args, or string.Format throws a
            // FormatException.
            var formatted = string.Format(message, args);
            m_Logger.LogInfo("debug", formatted);
            Console.WriteLine("DEBUG: {0}", formatted);
        }

        public void Info(string message, params object[] args)
        {
            var formatted = string.Format(message, args);
            m_Logger.LogInfo("app", formatted);
            if (m_DebugLogging)
                Console.WriteLine("INFO: {0}", formatted);
        }

        public void Warning(string message, params object[] args)
        {
            var formatted = string.Format(message, args);
            m_Logger.LogWarning("app", formatted);
            if (m_DebugLogging)
                Console.WriteLine("WARNING: {0}", formatted);
        }

        public void Error(string message, params object[] args)
        {
            var formatted = string.Format(message, args);
            // Errors are logged under the "error" category, while info and warning messages use
            // "app".
            m_Logger.LogError("error", formatted);
            if (m_DebugLogging)
                Console.WriteLine("ERROR: {0}", formatted);
        }
    }
}
