/*
 * Holds a ParameterSeries through StrongRefHolder, passing a selector that picks the series'
 * Values.
 */
namespace DALRIZO.DataStudio.Model
{
    public class ParameterSeriesStrongReferenceWrapper : StrongRefHolder<ParameterSeries>
    {
        public ParameterSeriesStrongReferenceWrapper(ParameterSeries ps)
            : base(ps, p => p.Values)
        {
        }
    }
}
