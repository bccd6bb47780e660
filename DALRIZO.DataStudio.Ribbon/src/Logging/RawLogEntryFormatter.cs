/*
 * Formats a log entry as its bare message text, adding no other fields of the entry.
 */
using BitFactory.Logging;

namespace DALRIZO.DataStudio.Ribbon.Logging
{
    public class RawLogEntryFormatter : LogEntryFormatter
    {
        public RawLogEntryFormatter()
            : base((s, e) => { })
        {
        }

        protected override string AsString(LogEntry aLogEntry)
        {
            return aLogEntry.Message;
        }
    }
}
