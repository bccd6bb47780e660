/*
 * Holds two point statistic providers and the result type they share. The population standard
 * deviation comes from MathNet.Numerics and the mean from LINQ Average. Both report only a value
 * and leave timestamp and record number null, since neither statistic belongs to a single point.
 */
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.Statistics;

namespace DALRIZO.DataStudio.Model
{
    public class PopulationStandardDeviationStatisticProvider : IPointStatisticProvider
    {
        public string Description
        {
            get { return "Pop. Standard Deviation"; }
        }

        public IPointStatiticResult Calculate(IEnumerable<ParameterPointValue> values)
        {
            var result = Statistics.PopulationStandardDeviation(values.Select(p => p.Value));

            return new PointStatiticResult(result, null, null);
        }
    }

    /// <summary>
    /// Result values cannot change after construction. Timestamp and record number are set only by
    /// statistics tied to one point, as the max provider does.
    /// </summary>
    public class PointStatiticResult : IPointStatiticResult
    {
        public PointStatiticResult(double value, System.DateTime? timestamp, long? recordNumber)
        {
            Value = value;
            Timestamp = timestamp;
            RecordNumber = recordNumber;
        }

        public double Value { get; private set; }

        public System.DateTime? Timestamp { get; private set; }

        public long? RecordNumber { get; private set; }
    }

    public class MeanStatisticProvider : IPointStatisticProvider
    {
        public string Description
        {
            get
            {
                return "Mean";
            }
        }

        public IPointStatiticResult Calculate(IEnumerable<ParameterPointValue> values)
        {
            // Average throws InvalidOperationException on an empty sequence, so at least one point
            // is needed.
            var result = values.Average(p => p.Value);

            return new PointStatiticResult(result, null, null);
        }
    }
}
