/*
 * Imports a binary XML file by loading the whole file into memory, parsing its header and
 * definitions, and deserializing the embedded XML template into one Device that is then set as the
 * parser's read target. The base class calls InitImport once, then calls
 * GetNextDeviceMessageRecord until it returns null; each call advances the parser by one data
 * record. Parser progress events become progress messages with an estimate of the time remaining.
 */
using System;
using System.IO;
using DALRIZO.BinaryXmlFormat;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.DataStudio.Utilities.Extensions;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.DataImport
{
    /// <summary>
    /// An implemenation of an IDataImporter for importing Smartguard data
    /// from a Semistructured smartguard file.
    /// </summary>
    public class BinaryXmlImporter : DataImporterBase
    {
        private BinaryFile m_BinaryFile;
        /// <summary>
        /// Built from the file's XML template and registered with the parser; every record is
        /// handed back as this same instance, not a new object.
        /// </summary>
        private Device m_Device;
        private DateTime m_ImportStartTime;
        /// <summary>
        /// Starts at -1 so the first progress event is always reported, even one at 0 percent.
        /// </summary>
        private int m_LastProgress = -1;

        public BinaryXmlImporter(IExceptionHandler exceptionHandler, ILogger logger)
            : base(exceptionHandler, logger)
        {
        }

        /// <summary>
        /// Gets the order the importer should appear in the file
        /// import dialog box.
        /// </summary>
        public override int OrderIndex { get { return 1; }}

        public override string Name
        {
            get { return "Binary XML"; }
        }

        public override string FileType
        {
            get { return "DALRIZO Binary XML File"; }
        }

        public override string FileExtention
        {
            get { return "bin"; }
        }

        public override EFileSelectionMode FileSelectionMode
        {
            get { return EFileSelectionMode.File; }
        }

        #region Protected Methods

        protected override void InitImport(string filename, out Config config)
        {
            if (!File.Exists(filename))
            {
                throw new InvalidOperationException("The specified folder does not exist.");
            }

            // Taken before the file is read, so the time estimate includes loading and header
            // parsing.
            m_ImportStartTime = DateTime.Now;

            ReportProgress("Loading Binary XML...");
            m_BinaryFile = new BinaryFile();
            // Subscribed before any parse call, so no progress event from the parser is missed.
            m_BinaryFile.ParseProgressChanged += ParseProgressChanged;

            m_BinaryFile.ParseHeaderAndDefinitions(File.ReadAllBytes(filename));

            m_Device = Serializer.Deserialize<Device>(m_BinaryFile.XmlTemplate);

            // When the template has no Config, a Config.xml in the same folder is used; if that is
            // missing too, config is null and is passed through to the target as null.
            config = m_Device.Config ?? ReadConfigFromFile(filename);

            // Must come after the template is deserialized and before the first
            // ParseNextDataRecord call.
            m_BinaryFile.SetReadTarget(m_Device);
        }

        protected override Device GetNextDeviceMessageRecord()
        {
            // Returning null ends the base class import loop and counts as a normal finish.
            if (!m_BinaryFile.ParseNextDataRecord())
            {
                return null;
            }

            return m_Device;
        }

        #endregion

        #region Private Methods

        private static Config ReadConfigFromFile(string filename)
        {
            var dir = Path.GetDirectoryName(filename);

            // GetDirectoryName returns null for a root path, in which case no Config.xml lookup is
            // attempted.
            if (dir != null)
            {
                var configPath = Path.Combine(dir, "Config.xml");

                if (File.Exists(configPath))
                {
                    var configData = File.ReadAllText(configPath);
                    return Config.Deserialize(configData);
                }
            }

            return null;
        }

        /// <summary>
        /// Notify Progress listener that the smartguard importer is importing
        /// the RTOutMessage file by sending back the percent complete.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="ParseProgressChangedEventArgs" /> instance containing the event data.</param>
        private void ParseProgressChanged(object sender, ParseProgressChangedEventArgs e)
        {
            // Events that repeat the last percentage are dropped, so the UI gets at most one
            // message per percent step.
            if (m_LastProgress != e.ProgressPercentage)
            {
                var message = "Importing ";

                if (e.ProgressPercentage > 0)
                {
                    TimeSpan runTimeSoFar = DateTime.Now.Subtract(m_ImportStartTime);
                    // Scales the elapsed time to 100 percent, e.g. 60 s elapsed at 30 percent
                    // gives 60 / 30 * 100 = 200 s total, so 140 s remain; at 0 percent this step
                    // is skipped to avoid dividing by zero.
                    var estimatedTotalRuntime = TimeSpan.FromMilliseconds((runTimeSoFar.TotalMilliseconds / e.ProgressPercentage) * 100d);
                    TimeSpan estimatedTimeRemaining = estimatedTotalRuntime - runTimeSoFar;
                    message += string.Format(" - Estimated {0} remaining", estimatedTimeRemaining.ToMinSecString());
                }

                ReportProgress(message, e.ProgressPercentage);

                m_LastProgress = e.ProgressPercentage;
            }
        }
        #endregion
    }
}
