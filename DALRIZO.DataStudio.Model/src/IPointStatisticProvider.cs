/*
 * Declares providers that reduce point values to one result: a value plus an optional timestamp
 * and record number identifying its source point.
 */
using System;
using System.Collections.Generic;

namespace DALRIZO.DataStudio.Model {
    public interface IPointStatisticProvider
    {
        string Description { get; }

        IPointStatiticResult Calculate(IEnumerable<ParameterPointValue> values);
    }

    enum StatistcalType
    {
        Maximum,
        Minimum,
        Median,
        Average
    }

    public interface IPointStatiticResult {
        double Value { get; }
        DateTime? Timestamp { get; }
        long? RecordNumber { get; }
    }
}
