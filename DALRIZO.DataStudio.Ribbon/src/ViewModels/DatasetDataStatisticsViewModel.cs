/*
 * Computes, once at construction, a table of statistic results for every parameter series and
 * exposes it for binding, along with a separate notifying Digits value. The constructor passes
 * each series to GetStatisticsForParameter. That method turns the series' point values into
 * ParameterPointValue items and runs every statistic provider over them. The results are keyed by
 * the provider's Description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRIZO.DataStudio.Model;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class DatasetDataStatisticsViewModel : NotificationObject
    {
        #region fields

        int m_Digits;
        readonly IEnumerable<IPointStatisticProvider> m_StatisticProviders;
        IDictionary<ParameterSeries, IDictionary<string, IPointStatiticResult>> m_Statistics;

        #endregion

        #region ctor

        public DatasetDataStatisticsViewModel(IEnumerable<ParameterSeries> parameterSessions,
            IEnumerable<IPointStatisticProvider> statisticProviders)
        {
            // The providers are stored before Statistics is built because ToDictionary runs the
            // query at once, and GetStatisticsForParameter reads this field.
            m_StatisticProviders = statisticProviders;

            Digits = 0;
            // ToDictionary throws if the same series appears twice in parameterSessions.
            Statistics = parameterSessions
                .Select(p => Tuple.Create(p, GetStatisticsForParameter(p)))
                .ToDictionary(k => k.Item1, e => e.Item2);
        }

        #endregion

        #region properties

        public int Digits
        {
            get
            {
                return m_Digits;
            }
            set
            {
                if (m_Digits != value)
                {
                    m_Digits = value;
                    RaisePropertyChanged(() => Digits);
                }
            }
        }

        public IDictionary<ParameterSeries, IDictionary<string, IPointStatiticResult>> Statistics
        {
            get
            {
                return m_Statistics;
            }
            private set
            {
                if (m_Statistics != value)
                {
                    m_Statistics = value;
                    RaisePropertyChanged(() => Statistics);
                }
            }
        }

        #endregion

        #region helper

        IDictionary<string, IPointStatiticResult> GetStatisticsForParameter(ParameterSeries parameter)
        {
            var pv = parameter.Values as ParameterPointValues;
            // A series whose values are not ParameterPointValues, or have no entries, gets an
            // empty result table, so no provider runs on it.
            if (pv == null || !pv.Values.Any())
            {
                return new Dictionary<string, IPointStatiticResult>();
            }

            // Two providers with the same Description make ToDictionary throw. Values that are not
            // ParameterValueModel are dropped by OfType. The projected sequence is lazy, so each
            // provider re-enumerates pv.Values.
            return m_StatisticProviders
                .OrderBy(p => p.Description)
                .ToDictionary(p => p.Description,
                    p => p.Calculate(pv.Values.OfType<ParameterValueModel>()
                        .Select(sd => new ParameterPointValue(sd.Timestamp, sd.RecordNumber, sd.Value))));
        }

        #endregion
    }
}
