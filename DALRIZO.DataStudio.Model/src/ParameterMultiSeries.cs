/*
 * Turns the parent time series view into one whose values come from ParameterMultiValues instead
 * of ParameterPointValues. Construction passes straight through to the parent, and overriding
 * CreateParameterValues is the only change.
 */
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model
{
    // ==========================================
    /// <summary>Provides a time series view of a values set.</summary>

    public class ParameterMultiSeries : ParameterSeries
    {
        // -------------------------------------------------------

        public ParameterMultiSeries(DataHeaderQueryResult queryResult, 
                                    IProjectRepository projectRepository,
                                    IApplicationResources applicationResources)
        : base(queryResult, projectRepository, applicationResources) 
        {
        }

        // -------------------------------------------------------
        /// <summary>Provides the parameter values-object.</summary>

        protected override DALRIZO.DataStudio.Model.ParameterValues CreateParameterValues() 
        {
            // Hands over the same query result, repository, resources and inherited cancellation
            // token that the parent would use, so only the type of the values object differs.
            return new ParameterMultiValues(this.QueryResult, 
                                               this.ProjectRepository, 
                                               this.ApplicationResources,
                                               this.CancellationToken);
        }
    }
}
