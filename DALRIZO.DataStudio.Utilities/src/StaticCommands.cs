using System.Diagnostics;

namespace DALRIZO.DataStudio.Utilities
{
    public static class StaticCommands
    {
        /// <summary>
        /// Opens the folder in the system's file browser.
        /// </summary>
        public static void OpenFolder(string folder)
        {
            Process.Start(folder);
        }
    }
}
