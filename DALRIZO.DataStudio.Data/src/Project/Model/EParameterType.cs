/*
 * Kinds of parameter: point, vector, time series and spectrum.
 */
namespace DALRIZO.DataStudio.Data.Project.Model
{
    public enum EParameterType
    {
        Point = 0,
        Vector = 1,
        TimeSeries = 2,
        Spectrum = 3,
    }
}
