namespace DALRIZO.DataStudio.Ribbon
{
    /// <summary>
    /// Feature switches; DebugMode turns the others on or off.
    /// </summary>
    public interface IAvailableFeatures
    {
        bool AllowMultiDatasetGraphs { get; }

        bool ShowNevronRuntimeEditors { get; }

        bool DebugMode { get; set; }
    }
}
