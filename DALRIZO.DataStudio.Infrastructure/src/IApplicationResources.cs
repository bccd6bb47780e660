/*
 * Read-only contract for product name, version, several folder and file paths, and a TaskScheduler
 * exposed under the name UiTaskScheduler.
 */
using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Infrastructure
{
    public interface IApplicationResources
    {
        string ProductName { get; }

        string Version { get; }

        string ApplicationDataRepositoryPath { get; }

        string DefaultProjectsFolder { get; }

        string LogFilesFolder { get; }

        string DefaultExportFolder { get; }

        string HelpFilePath { get; }

        TaskScheduler UiTaskScheduler { get; }
    }
}
