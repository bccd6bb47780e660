/*
 * Two point statistics over parameter values, each with a display label: population variance via
 * Math.NET, which has no single source point, and the minimum, which also reports the timestamp
 * and record number of the smallest value.
 */
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.Statistics;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Model
{

    public class PopulationVarianceStatisticProvider : IPointStatisticProvider
    {
        public string Description
        {
            get { return "Pop. Variance"; }
        }

        public IPointStatiticResult Calculate(IEnumerable<ParameterPointValue> values)
        {
            return new PointStatiticResult(values.Select(p => p.Value).PopulationVariance(), null, null);
        }
    }

    public class MinStatisticProvider : IPointStatisticProvider
    {
        public string Description
        {
            get { return "Min"; }
        }

        public IPointStatiticResult Calculate(IEnumerable<ParameterPointValue> values)
        {
            // MinItem returns the whole item, not just its Value.
            var result = values.MinItem(p => p.Value);
            return new PointStatiticResult(result.Value, result.Timestamp, result.RecordNumber);
        }
    }
}
