/*
 * Base for data exporters. Subclasses provide the default file extension and the asynchronous
 * export, and they share ReportProgress. ReportProgress wraps a message, with an optional
 * percentage, in a DataProgress for the caller's progress reporter.
 */
using System;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Utilities;
using System.Threading;
using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Data.DataExport
{
    public abstract class DataExporter : IDataExporter
    {
        public abstract string DefaultFileExtension { get; }
        public abstract Task ExportDataAsync(IExportSource projectRepository, DataSession dataSession, string targetFilename, CancellationToken token, IProgress<IDataProgress> progressReporter);

        /// <summary>
        /// A null reporter makes this a no-op. The percentage is set only when totalRecords is
        /// positive, e.g. 250 of 1000 gives 25.0; otherwise it stays null.
        /// </summary>
        protected static void ReportProgress(IProgress<IDataProgress> progressReporter, string message, long currentRecord = 0, long totalRecords = 0)
        {
            if (progressReporter == null)
                return;

            double? percent = null;
            if (totalRecords > 0)
            {
                percent = ((double)currentRecord / (double)totalRecords) * 100.0;
            }
            progressReporter.Report(new DataProgress
            {
                Message = message,
                Percent = percent
            });
        }
    }
}
