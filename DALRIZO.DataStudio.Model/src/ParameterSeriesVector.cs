using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model {
    /// Represents a set of multi-dimensional parameter data acquired with a asynchronous, event-driven acquisition mode. 
    /// The dimension of this value object is parameter vector.

    public class ParameterSeriesVector : ParameterMultiSeries {

        /// <summary>
        /// Dimensions is copied once from the query result when the series is built, so later
        /// changes to that result are not seen.
        /// </summary>
        public ParameterSeriesVector(DataHeaderQueryResult queryResult, IProjectRepository projectRepository,
            IApplicationResources applicationResources):base(queryResult, projectRepository, applicationResources) {
            Dimensions = queryResult.VectorDimension;
        }

        public long Dimensions { get; private set; }
    }
}
