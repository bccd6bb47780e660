namespace DALRIZO.DataStudio.Utilities.Classes
{
    /// <summary>
    /// Support supress event property change
    /// </summary>
    public interface ISuppressEvent
    {
        /// <summary>
        /// Callers pair this with AllowEvent to turn property-change notification off and back on.
        /// </summary>
        void SuppressEvent();

        void AllowEvent();
    }
}
