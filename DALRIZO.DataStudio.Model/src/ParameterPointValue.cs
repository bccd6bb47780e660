/*
 * A sample holding a timestamp, record number and value; all three are set once in the constructor
 * and have private setters.
 */
using System;

namespace DALRIZO.DataStudio.Model {
    public class ParameterPointValue {
        public ParameterPointValue(DateTime timestamp, long recordNumber, double value) {
            Timestamp = timestamp;
            RecordNumber = recordNumber;
            Value = value;
        }

        public DateTime Timestamp { get; private set; }

        public long RecordNumber { get; private set; }

        public double Value { get; private set; }
    }
}
