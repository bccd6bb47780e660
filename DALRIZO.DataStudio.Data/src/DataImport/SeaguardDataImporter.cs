/*
 * Reads and converts a whole dataset folder in InitImport, keeping the resulting Device messages
 * and the configuration. GetNextDeviceMessageRecord then hands the messages out one per call and
 * returns null when none are left. m_Index is the shared cursor between the two methods.
 * InitImport must run first, because it resets the cursor and fills the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.DataStudio.Utilities;

namespace DALRIZO.DataStudio.Data.DataImport
{
    /// <summary>
    /// Imports a Seaguard dataset folder (DDNodes.dsc, Timetags.dat, DT000000.dat,
    /// SensorHeads.dsc and an optional NodeConfiguration.xml).
    /// </summary>
    public class SeaguardDataImporter : DataImporterBase
    {
        /// <summary>
        /// The index of the next message to hand out.
        /// </summary>
        private int m_Index = 0;
        private List<Device> m_DeviceMessages;

        public SeaguardDataImporter(IExceptionHandler exceptionHandler, ILogger logger)
            : base(exceptionHandler, logger)
        {
        }

        public override string Name
        {
            get
            {
                return "Seaguard";
            }
        }

        public override EFileSelectionMode FileSelectionMode
        {
            get { return EFileSelectionMode.Folder; }
        }

        /// <summary>
        /// The filename is a folder path. A folder that is missing or does not hold a readable
        /// dataset ends the import with an ImportException.
        /// </summary>
        protected override void InitImport(string filename, out Config config)
        {
            // Resetting lets a second import on the same instance start again at the first
            // message.
            m_Index = 0;
            if ((filename == null) || !Directory.Exists(filename))
            {
                throw new ImportException("Unable to import Seaguard data, the specified folder does not exist.");
            }

            ReportProgress("Loading Seaguard dataset...");
            var dataset = new SeaguardBinaryDataset();
            try
            {
                dataset.ReadFromSeaguardDataFolder(filename);

                ReportProgress("Upgrading to RealTime Format...");
                m_DeviceMessages = dataset.ConvertToRealTimeFormat();
            }
            catch (InvalidOperationException ex)
            {
                // Only InvalidOperationException is wrapped. The text uses the inner exception's
                // message when there is one, so the nested cause is shown.
                throw new ImportException(string.Format("Unable to import Seaguard data from '{0}': {1}", filename, (ex.InnerException ?? ex).Message), ex);
            }

            // Only reached when both reading and conversion succeeded.
            config = dataset.Configuration;
        }

        protected override Device GetNextDeviceMessageRecord()
        {
            if (m_Index >= m_DeviceMessages.Count)
            {
                // Null marks the end of the messages.
                return null;
            }

            // Progress is 1-based: the first message reports 1 of N.
            ReportProgress("Importing Seaguard dataset", m_Index + 1, m_DeviceMessages.Count);
            return m_DeviceMessages[m_Index++];
        }
    }
}
