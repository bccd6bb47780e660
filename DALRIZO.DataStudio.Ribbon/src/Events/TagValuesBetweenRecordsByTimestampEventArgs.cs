/*
 * Event arguments that pick out tag values for records between two timestamps.
 */
using System;

namespace DALRIZO.DataStudio.Ribbon.Events
{
    public class TagValuesBetweenRecordsByTimestampEventArgs : TagValuesEventArgsBase
    {
        public DateTime FromTimestamp { get; set; }

        public DateTime ToTimestamp { get; set; }
    }
}
