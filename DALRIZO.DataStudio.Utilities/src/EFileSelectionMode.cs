namespace DALRIZO.DataStudio.Utilities
{
    /// <summary>
    /// Specifies possible target types to select
    /// </summary>
    public enum EFileSelectionMode
    {
        /// <summary>
        /// A single file is to be selected.
        /// </summary>
        File,
        Folder
    }
}
