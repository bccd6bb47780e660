/*
 * Imports an RDCP600 dataset from a folder by loading it in full, converting it to real-time
 * device messages, and handing those messages out one at a time. InitImport must run first: it
 * resets the cursor, checks the folder, fills the message list and returns the config.
 * GetNextDeviceMessageRecord then walks that list, reporting progress, and returns null once it is
 * exhausted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.DataStudio.Utilities;

namespace DALRIZO.DataStudio.Data.DataImport
{
    public class RdcpDataImporter : DataImporterBase
    {
        /// <summary>
        /// Cursor into m_DeviceMessages, reset in InitImport so a second import starts again at the
        /// first message.
        /// </summary>
        private int m_Index = 0;
        private List<Device> m_DeviceMessages;

        public RdcpDataImporter(IExceptionHandler exceptionHandler, ILogger logger)
            : base(exceptionHandler, logger)
        {
        }

        public override string Name
        {
            get
            {
                return "RDCP600";
            }
        }

        public override EFileSelectionMode FileSelectionMode
        {
            get { return EFileSelectionMode.Folder; }
        }

        public override bool OnlyInDebugMode
        {
            get { return true; }
        }

        protected override void InitImport(string filename, out Config config)
        {
            m_Index = 0;
            if ((filename == null) || !Directory.Exists(filename))
            {
                throw new InvalidOperationException("Unable to import RDCP600 data, the specified folder does not exist.");
            }

            ReportProgress("Loading RDCP600 dataset...");
            Rdcp600BinaryDataset dataset;
            dataset = new Rdcp600BinaryDataset();
            dataset.ReadFromRdcp600DataFolder(filename);

            ReportProgress("Upgrading to RealTime Format...");
            m_DeviceMessages = dataset.ConvertToRealTimeFormat();

            config = dataset.ConfigFile.RealTimeConfig;

        }

        protected override Device GetNextDeviceMessageRecord()
        {
            if (m_Index >= m_DeviceMessages.Count)
            {
                return null;
            }
            // Progress is 1-based: with 3 messages, the calls report 1, 2 and 3 of 3, and the
            // fourth call returns null.
            ReportProgress("Importing RDCP600 dataset", m_Index + 1, m_DeviceMessages.Count);
            return m_DeviceMessages[m_Index++];

        }
    }
}
