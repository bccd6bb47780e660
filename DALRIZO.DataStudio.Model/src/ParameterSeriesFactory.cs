/*
 * Chooses which ParameterSeries type to build for a data header. Only when the data type contains
 * "ARRAY", ignoring case, are the array kinds tested, in the order spectrum, time series, vector.
 * The first kind whose header fields are set wins. Any other header, including an array header
 * with none of these fields set, gets a plain ParameterSeries.
 */
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model
{
    public class ParameterSeriesFactory
    {
        private readonly IProjectRepository m_ProjectRepository;
        private readonly IApplicationResources m_ApplicationResources;

        public ParameterSeriesFactory(IProjectRepository projectRepository, IApplicationResources applicationResources)
        {
            m_ProjectRepository = projectRepository;
            m_ApplicationResources = applicationResources;
        }

        public ParameterSeries CreateParameterSeries(DataHeaderQueryResult queryResult)
        {
            var dataType = queryResult.DataType;

            // DataType must not be null, since it is upper-cased before the check.
            if (dataType.ToUpperInvariant().Contains("ARRAY"))
            {
                // Spectrum is tested first, so a header carrying both spectrum and vector fields
                // becomes a spectrum series.
                if (IsSpectrum(queryResult))
                {
                    return new ParameterSeriesSpecturm(queryResult, m_ProjectRepository, m_ApplicationResources);
                }

                if (IsTimeseries(queryResult))
                {
                    return new ParameterSeriesTimeseries(queryResult, m_ProjectRepository, m_ApplicationResources);
                }

                if (IsVector(queryResult))
                {
                    return new ParameterSeriesVector(queryResult, m_ProjectRepository, m_ApplicationResources);
                }
            }

            return new ParameterSeries(queryResult, m_ProjectRepository, m_ApplicationResources);
        }

        private static bool IsTimeseries(DataHeaderQueryResult queryResult)
        {
            // A header counts as a time series when either the sample count or the sampling
            // interval is non-zero; 0 samples with an interval of 0.5 still qualifies.
            return !(queryResult.TimeSeriesNumberOfSamples == 0 && queryResult.TimeSeriesSamplingInterval == 0.0);
        }

        private static bool IsVector(DataHeaderQueryResult queryResult)
        {
            // Any non-zero vector dimension marks the header as a vector.
            return !(queryResult.VectorDimension == 0);
        }

        private static bool IsSpectrum(DataHeaderQueryResult queryResult)
        {
            // A header counts as a spectrum if any one of resolution, start, unit or size is set;
            // only all four at zero or empty rule it out.
            return !(queryResult.SpectrumFrequencyResolution == 0.0 && queryResult.SpectrumFrequencyStart == 0.0 &&
                     string.IsNullOrEmpty(queryResult.SpectrumFrequencyUnit) && queryResult.SpectrumSize == 0);
        }
    }
}
