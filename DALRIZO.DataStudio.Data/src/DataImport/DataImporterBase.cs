using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.DataImport
{
    /// <summary>
    /// The base class for an IDataImporter. This class provides the basic boilerplate
    /// code for importing data such as checking file paths, creating the DataSession object,
    /// dealing error and cancelation etc.
    /// </summary>
    public abstract class DataImporterBase : IDataImporter
    {
        protected readonly ILogger m_Logger;

        private double m_Percent;
        private readonly IExceptionHandler m_ExceptionHandler;
        private IProgress<IDataProgress> m_Progress;
        private string m_ProgressDescriptionPrefix;

        /// <summary>
        /// Gets the name of the importer.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the file selection mode (Folder or File).
        /// </summary>
        public abstract EFileSelectionMode FileSelectionMode { get; }

        /// <summary>
        /// Must prepare the source so that GetNextDeviceMessageRecord can be called, and must
        /// return the configuration used when the records are inserted; config may be null.
        /// </summary>
        protected abstract void InitImport(string filename, out Config config);

        /// <summary>
        /// Returns null when no more records remain, which ends the import loop.
        /// </summary>
        protected abstract Device GetNextDeviceMessageRecord();

        protected DataImporterBase(IExceptionHandler exceptionHandler, ILogger logger)
        {
            m_ExceptionHandler = exceptionHandler;
            m_Logger = logger;
        }

        /// <summary>
        /// Gets the order the importer should appear in the file
        /// import dialog box. Default is 50, leaving space above
        /// and below for other importers to appear before/after this imorter.
        /// See sub classes for file life/binary importers being 1,
        /// Realtime being 2 by default.
        /// </summary>
        public virtual int OrderIndex { get { return 50; } }

        /// <summary>
        /// Gets a brief description of what type of file the importer imports (csv, bcp, xml, etc...)
        /// This descritpion is displayed in the filter drop down on the file selection dialog box.
        /// </summary>
        public virtual string FileType { get { return string.Empty; } }

        /// <summary>
        /// Gets the file extention for the files imported by this importer (csv, bcp, xml, etc...).
        /// </summary>
        public virtual string FileExtention { get { return string.Empty; } }

        /// <summary>
        /// Gets if this importer should only appear when the Visibility of the ExtensionDebugBits
        /// is set to Visible (IE, the system is in debug mode). Default is false.
        /// </summary>
        public virtual bool OnlyInDebugMode { get { return false; } }

        /// <summary>
        /// Imports each device message (RTOutXmlItem) from the IDataImporterCollection object,
        /// parsing each part of the message and inserting them into the IImporterTarget.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="target">The target to insert the import data into.</param>
        /// <param name="token">The CancellationToken to listen to for cancelling the import.</param>
        /// <param name="progress">The object to report back the current progress.</param>
        /// <param name="progressDescriptionPrefix">Progress description prepend string during call to progress.Report. Used by the UI to separate import from post import steps.</param>
        /// <returns>
        /// The new data session which the import data was inserted into.
        /// </returns>
        public Task<DataSession> ImportAsync(string filename, IImporterTarget target, CancellationToken token, IProgress<IDataProgress> progress, string progressDescriptionPrefix = "")
        {
            m_Progress = progress;
            m_ProgressDescriptionPrefix = progressDescriptionPrefix;
            // Runs as a long running task so a large import does not hold a thread pool worker.
            // The result is null when the import is cancelled or fails.
            return Task.Factory.StartNew<DataSession>(
                () =>
                {
                    int recordCount = 0;
                    var watch = Stopwatch.StartNew();

                    if (string.IsNullOrEmpty(filename))
                    {
                        // Thrown inside the task before BeginImport, so it faults the returned
                        // task rather than throwing to the caller.
                        throw new ArgumentNullException(
                            "filename",
                            "Unable to import Smartguard data, the specified folder is null or empty.");
                    }

                    bool hasErrors = false;
                    var cache = new ImportSessionCache(target);

                    // Each BeginImport is paired with an EndImport in the finally block, which is
                    // told whether to discard the import.
                    target.BeginImport();

                    try
                    {
                        Config config;
                        InitImport(filename, out config);

                        // opens the smartguard data, rolling it up into the target either
                        // on record at a time for file base smartguard data or all at once
                        // for datablades (only have one adaptivexmlfile no matter what)
                        Device deviceMessageRecord;

                        while ((deviceMessageRecord = GetNextDeviceMessageRecord()) != null)
                        {
                            // as long as it takes a while to insert a record, we check for cancel
                            // in the loop so multi part imports can be cancelled to conserve resources.
                            if (token.IsCancellationRequested)
                            {
                                // Returning from inside try still runs the finally block, so
                                // EndImport receives the cancelled state.
                                ReportProgress("Import cancelled");
                                return null;
                            }

                            // translate an individual message record,
                            // inserting it into the target.
                            target.InsertFromRealTimeXml(cache, deviceMessageRecord, config, m_Logger);
                            recordCount++;
                        }
                    }
                    catch (ImportException ex)
                    {
                        hasErrors = true;

                        m_Logger.Warning("{0}", ex.Message);
                        ReportProgress(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        hasErrors = true;

                        m_ExceptionHandler.Handle(ex, "Importing", "");
                        ReportProgress("Error importing");
                    }
                    finally
                    {
                        // Passes true when the import failed or was cancelled, including
                        // cancellation after the last record was read.
                        target.EndImport(hasErrors || token.IsCancellationRequested);
                    }

                    if (hasErrors || token.IsCancellationRequested)
                    {
                        return null;
                    }

                    // The 100 percent report comes only after EndImport has succeeded, so
                    // listeners never see completion for a discarded import.
                    ReportProgress("Importing", 100);
                    ReportProgress(string.Format("{0} record(s) imported. Total import time: {1} sec", recordCount, watch.Elapsed.TotalSeconds));
                    return cache.DataSession;
                },
                token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Reports only when the floored percentage changes, to limit progress traffic. Example:
        /// 333 of 1000 gives 33.3, floored to 33; 334 of 1000 is also 33 and is skipped. When total
        /// is zero or less the percent is unknown and every call reports.
        /// </summary>
        protected void ReportProgress (string desc, int current, int total)
        {
            double? percent = total > 0 ? (double)current / total * 100 : (double?)null;

            if (!percent.HasValue || m_Percent != Math.Floor(percent.GetValueOrDefault()))
            {
                m_Percent = Math.Floor(percent.GetValueOrDefault());
                ReportProgress(desc, percent);
            }
        }

        /// <summary>
        /// Does nothing when no progress listener was given. The prefix is prepended to every
        /// message.
        /// </summary>
        protected void ReportProgress(string desc, double? percent = null)
        {
            if (m_Progress != null)
            {
                m_Progress.Report(new DataProgress
                {
                    Message = m_ProgressDescriptionPrefix + desc,
                    Percent = percent
                });
            }
        }
    }
}
