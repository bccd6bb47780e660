/*
 * Contract for writing one data session from an export source into a target file, with
 * cancellation and progress reporting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Utilities;

namespace DALRIZO.DataStudio.Data.DataExport
{
    public interface IDataExporter
    {
        string DefaultFileExtension { get; }
        /// <summary>
        /// The data to write comes from the export source passed as projectRepository, read for the
        /// given session.
        /// </summary>
        Task ExportDataAsync(IExportSource projectRepository, DataSession dataSession, string targetFilename, CancellationToken token, IProgress<IDataProgress> progressReporter);
    }
}
