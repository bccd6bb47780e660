/*
 * Spectrum series that copies the description of its frequency axis (start, resolution, unit and
 * size) from the query result once, at construction, on top of the base series behaviour.
 */
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model {
    /// Represents a set of multi-dimensional parameter data of the parameter dimension 'frequency'.

    public class ParameterSeriesSpecturm : ParameterMultiSeries {
        public ParameterSeriesSpecturm(DataHeaderQueryResult queryResult, IProjectRepository projectRepository,
        IApplicationResources applicationResources) : base(queryResult, projectRepository, applicationResources) {
            FrequencyResolution = queryResult.SpectrumFrequencyResolution;
            FrequencyStart = queryResult.SpectrumFrequencyStart;
            FrequencyUnit = queryResult.SpectrumFrequencyUnit;
            FrequencySize = queryResult.SpectrumSize;
        }

        /// <summary>
        /// Unlike the start, resolution and unit, the size has a public setter and can be changed
        /// after construction.
        /// </summary>
        public long FrequencySize { get; set; }

        public string FrequencyUnit { get; private set; }

        public double FrequencyStart { get; private set; }

        public double FrequencyResolution { get; private set; }
    }
}
