/*
 * Works out the per-user folders and file paths the application uses, and reads the product name
 * and version from the running assembly. The constructor does all disk work at once: it makes sure
 * the application-data, projects, logs and exports folders exist, and fixes the repository file
 * path without creating the file. UiTaskScheduler is the only publicly settable member and stays
 * null until another part assigns it.
 */
using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Infrastructure
{
    public class ApplicationResources : IApplicationResources
    {
        public ApplicationResources()
        {
            // Roaming application data for the current user, with two nested subfolders.
            var appData = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Zennotor", "Data Studio");

            // Directory.CreateDirectory also creates missing parent folders, so both nested
            // subfolders appear in one call.
            if (!System.IO.Directory.Exists(appData))
                System.IO.Directory.CreateDirectory(appData);

            // Only the path is fixed here; the database file itself is not created by this class.
            ApplicationDataRepositoryPath = System.IO.Path.Combine(appData, "DataStudioApplicationData.db");

            DefaultProjectsFolder = System.IO.Path.Combine(appData, "Projects");
            if (!System.IO.Directory.Exists(DefaultProjectsFolder))
                System.IO.Directory.CreateDirectory(DefaultProjectsFolder);

            LogFilesFolder = System.IO.Path.Combine(appData, "Logs");
            if (!System.IO.Directory.Exists(LogFilesFolder))
                System.IO.Directory.CreateDirectory(LogFilesFolder);

            // Exports go under the user's documents folder, not under application data like the
            // other folders.
            DefaultExportFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Zennotor", "Data Studio", "Exports");
            if (!System.IO.Directory.Exists(DefaultExportFolder))
                System.IO.Directory.CreateDirectory(DefaultExportFolder);

            ProductName = GetProductName();
            Version = GetVersion();

        }

        public string ApplicationDataRepositoryPath { get; private set; }

        public string LogFilesFolder { get; private set; }

        public string DefaultProjectsFolder { get; private set; }

        public string DefaultExportFolder { get; private set; }

        public string HelpFilePath
        {
            get
            {
                // Worked out on every read from the folder of the assembly running this code;
                // whether the file exists is not checked.
                var currentProgramDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                return System.IO.Path.Combine(currentProgramDir, @"DALRIZO Data Studio Basic Getting Started.pdf");
            }
        }

        public TaskScheduler UiTaskScheduler { get; set; }

        public string ProductName { get; private set; }

        public string Version { get; private set; }

        private static string GetProductName()
        {
            object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
            // An assembly with no AssemblyProductAttribute gives an empty product name.
            if (attributes.Length == 0)
                return string.Empty;

            return ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
        }

        private static string GetVersion()
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}", version.Major, version.Minor);
        }
    }
}
