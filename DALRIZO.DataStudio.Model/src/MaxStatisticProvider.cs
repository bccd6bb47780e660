/*
 * Reports the largest point value, with that point's timestamp and record number, found by the
 * MaxItem extension keyed on each point's Value.
 */
using System.Collections.Generic;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Model
{
    public class MaxStatisticProvider : IPointStatisticProvider
    {
        public string Description
        {
            get
            {
                return "Max";
            }
        }

        public IPointStatiticResult Calculate(IEnumerable<ParameterPointValue> values)
        {
            var result = values.MaxItem(p => p.Value);

            return new PointStatiticResult(result.Value,result.Timestamp, result.RecordNumber);
        }
    }
}
