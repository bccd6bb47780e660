using System.Globalization;
using System.Resources;

namespace DALRIZO.Realtime.ClientInterface.Properties
{
    /// <summary>
    /// Strongly typed access to the embedded resources of the client interface (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_ResourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_ResourceManager == null)
                {
                    s_ResourceManager = new ResourceManager("DALRIZO.Realtime.ClientInterface.Properties.Resources", typeof(Resources).Assembly);
                }
                return s_ResourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// XML list of the known node resources (List of NodeResource).
        /// </summary>
        internal static string NodeResources
        {
            get { return ResourceManager.GetString("NodeResources", Culture); }
        }
    }
}
