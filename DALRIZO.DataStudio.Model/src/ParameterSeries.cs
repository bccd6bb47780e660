/*
 * Builds a time series view on ParameterSeriesBase whose values object is a ParameterPointValues.
 * The constructor forwards its three arguments unchanged to the base, and ParameterMultiSeries
 * overrides CreateParameterValues again to substitute its own values type.
 */
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model
{
    // ==========================================
    /// <summary>Provides a time series view of a values set.</summary>

    public class ParameterSeries : ParameterSeriesBase
    {
        // -------------------------------------------------------

        public ParameterSeries(DataHeaderQueryResult queryResult, 
                               IProjectRepository projectRepository,
                               IApplicationResources applicationResources)
        : base(queryResult, projectRepository, applicationResources) 
        {
        }

        // -------------------------------------------------------
        /// <summary>Provides the parameter values-object.</summary>

        protected override ParameterValues CreateParameterValues() 
        {
            // The cancellation token is not a constructor argument but is read from the inherited
            // property, so the values object shares the series' token.
            return new ParameterPointValues(QueryResult, 
                                               ProjectRepository, 
                                               ApplicationResources,
                                               CancellationToken);
        }
    }
}
