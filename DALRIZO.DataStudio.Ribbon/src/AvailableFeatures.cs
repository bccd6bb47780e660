/*
 * Holds the ribbon's feature switches; setting DebugMode turns both other switches on or off
 * together.
 */
namespace DALRIZO.DataStudio.Ribbon
{
    public class AvailableFeatures : IAvailableFeatures
    {
        bool m_DebugMode;

        public bool AllowMultiDatasetGraphs { get; set; }

        public bool ShowNevronRuntimeEditors { get; set; }

        public bool DebugMode
        {
            get { return m_DebugMode; }
            // Assigning DebugMode overwrites both feature switches, so a different value for
            // either must be set after DebugMode.
            set
            {
                m_DebugMode = value;
                SetDebugMode(m_DebugMode);
            }
        }

        void SetDebugMode(bool active)
        {
            AllowMultiDatasetGraphs = active;
            ShowNevronRuntimeEditors = active;
        }
    }
}
