/*
 * Turns a log entry into one line: its date converted to UTC as a round-trip "o" timestamp, a tab,
 * then the message.
 */
using BitFactory.Logging;

namespace DALRIZO.DataStudio.Ribbon.Logging
{
    public class TimestampLogEntryFormatter : LogEntryFormatter
    {
        public TimestampLogEntryFormatter() : base(new Logger.LoggingErrorHandler((s, e) => { }))
        {
        }

        protected override string AsString(LogEntry aLogEntry)
        {
            return string.Format("{0}\t{1}", aLogEntry.Date.ToUniversalTime().ToString("o"), aLogEntry.Message);
        }
    }
}
