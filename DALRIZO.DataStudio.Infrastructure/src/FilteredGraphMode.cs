/*
 * Two graph modes, selected through IDataStudioSettings.FilterdValuesGraphMode.
 */
namespace DALRIZO.DataStudio.Infrastructure
{
    public enum FilteredGraphMode
    {
        Gap,
        Line
    }
}
