namespace DALRIZO.DataStudio.Utilities.Classes
{
    /// <summary>
    /// Support check property
    /// </summary>
    public interface ICheckable
    {
        /// <summary>
        /// Gets the value which indicates whether item checked
        /// </summary>
        bool? IsChecked { get; }
    }

    /// <summary>
    /// Support expand property
    /// </summary>
    public interface IExpandeble
    {
        /// <summary>
        /// Gets the value which indicates whether item expanded 
        /// </summary>
        bool IsExpanded { get; }
    }
}
