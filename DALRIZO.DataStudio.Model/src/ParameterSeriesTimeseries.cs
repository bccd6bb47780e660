using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model {
    /// <summary>
    /// Represents a set of multi-dimensional parameter data acquired with a synchronous, cyclic acquisition mode. 
    /// The dimension of this value object is time.
    /// </summary>
    public class ParameterSeriesTimeseries : ParameterMultiSeries {

        /// <summary>
        /// Sampling values are copied once at construction. For example, 1000 samples at an
        /// interval of 0.001 span 1.0 in the interval's unit.
        /// </summary>
        public ParameterSeriesTimeseries(DataHeaderQueryResult queryResult, IProjectRepository projectRepository,
            IApplicationResources applicationResources) : base(queryResult, projectRepository, applicationResources) {
            SamplingInterval = queryResult.TimeSeriesSamplingInterval;
            NumberOfSamples = queryResult.TimeSeriesNumberOfSamples;
        }

        public long NumberOfSamples { get; private set; }

        public double SamplingInterval { get; private set; }
    }
}
