/*
 * Writes one data session to a delimited UTF-8 text file: a block of device label/value lines,
 * then three header rows (sensor names, column descriptions, units), then one line per data
 * record. ExportDataAsync copies the export settings into fields, then inside a task replaces the
 * target file, groups each sensor session's parameter sessions, and writes each section to the
 * same stream in that order. The header rows pad every parameter with GetValueSpacing, so each one
 * spans its status, time offset and value cells. Status codes are read lazily through
 * GetStatusCode and cached in a dictionary that each export creates afresh. Cancellation is
 * checked before the main steps and on every data row.
 */
using DALRIZO.DataStudio.Data.DataExport;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.DataStudio.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Data.DataExport
{
    public class CsvDataExporter : DataExporter
    {
        /// <summary>
        /// Supplies the delimiter, culture and placeholder texts; ApplySettings reads them again at
        /// the start of every export.
        /// </summary>
        private readonly IDataStudioSettings m_Settings;
        /// <summary>
        /// The field initializers are only defaults, because ApplySettings overwrites all four
        /// before any output is built.
        /// </summary>
        private CultureInfo m_Culture = CultureInfo.InvariantCulture;
        private string m_Delimiter = ";";
        /// <summary>
        /// Text written in place of a missing time offset.
        /// </summary>
        private string m_EmptyTimeOffset = string.Empty;
        /// <summary>
        /// Text written for a status whose element id is null.
        /// </summary>
        private string m_StatusOk = string.Empty;
        /// <summary>
        /// Maps a status element id to its code text. It stays null until ExportDataAsync creates
        /// it, so GetStatusCode works only during an export.
        /// </summary>
        private Dictionary<long, string> m_StatusCache;

        public CsvDataExporter(IDataStudioSettings settings)
        {
            m_Settings = settings;
        }

        public override string DefaultFileExtension
        {
            get { return "csv"; }
        }

        /// <summary>
        /// Settings are applied on the calling thread before the task starts, so every section of
        /// one export uses the same delimiter and culture.
        /// </summary>
        public override Task ExportDataAsync(IExportSource repos, DataSession dataSession, string targetFilename, CancellationToken token, IProgress<IDataProgress> progressReporter)
        {
            ApplySettings();

            return Task.Factory.Do(() =>
            {
                // The file is opened with FileMode.CreateNew, which fails if the file exists, so
                // any earlier file is deleted first.
                if (File.Exists(targetFilename))
                {
                    File.Delete(targetFilename);
                }

                // A new cache per export keeps status codes from one export's repository out of
                // the next.
                m_StatusCache = new Dictionary<long, string>();
                using (var stream = new FileStream(targetFilename, FileMode.CreateNew))
                {
                    var infoBytes = CreateDeviceHeader(repos, dataSession);
                    stream.Write(infoBytes, 0, infoBytes.Length);

                    ReportProgress(progressReporter, "Prepearing export");
                    var sensorSessions = repos.SelectChildren<SensorSession, DataSession>(dataSession.Id).ToList();
                    // Cancellation here ends the task normally, leaving only the device block in
                    // the file; later checks throw OperationCanceledException instead.
                    if (token.IsCancellationRequested)
                        return;
                    // Maps each sensor session to its parameter sessions. All three header
                    // builders enumerate this same dictionary, so their columns follow the same
                    // sensor order.
                    var dict = new Dictionary<SensorSession, IList<ParameterSession>>();
                    foreach (var ss in sensorSessions)
                    {
                        token.ThrowIfCancellationRequested();

                        var parameterSessions = repos.SelectChildren<ParameterSession, SensorSession>(ss.Id).ToList();
                        dict.Add(ss, parameterSessions);
                    }

                    infoBytes = CreateSensorHeader(dict);
                    stream.Write(infoBytes, 0, infoBytes.Length);

                    infoBytes = CreateDataDescriptionHeader(dict);
                    stream.Write(infoBytes, 0, infoBytes.Length);

                    infoBytes = CreateDataUnitHeader(dict);
                    stream.Write(infoBytes, 0, infoBytes.Length);

                    // Rows are consumed in the order the query returns them; CreateRecordValues
                    // starts a new line whenever RecordNumber changes between rows.
                    var sensorRecords = repos.Select<ParameterValueSummaryView>("select * from ParameterValueSummaryView where DataSession_id = @0", dataSession.Id);
                    // The count is only used as the denominator for progress percentages.
                    var recordCount = repos.Single<long>("select count(*) from DataRecord where DataSession_id = @0", dataSession.Id);
                    token.ThrowIfCancellationRequested();
                    CreateRecordValues(stream, repos, sensorRecords, recordCount, progressReporter, token);

                    ReportProgress(progressReporter, string.Format("Exporting done"));
                } 
            }, token);
        }

        private void ApplySettings()
        {
            m_Delimiter = m_Settings.ExportCsvDelimiter;
            m_Culture = m_Settings.ExportCulture;
            m_EmptyTimeOffset = m_Settings.ExportEmptyTimeOffsetData;
            m_StatusOk = m_Settings.ExportStatusOkData;
        }

        /// <summary>
        /// Loads the device session for the data session and then its device definition, and writes
        /// one "label;value" line for each field, ending with a blank line.
        /// </summary>
        private byte[] CreateDeviceHeader(IExportSource repos, DataSession dataSession)
        {
            var deviceSession = repos.Single<DeviceSession>(dataSession.DeviceSession_id);
            var deviceDefinition = repos.Single<DeviceDefinition>(deviceSession.DeviceDefinition_id);
            var builder = new StringBuilder();
            builder.AppendFormat("Application{0}{1}{2}", m_Delimiter, "DALRIZO DataStudio", Environment.NewLine);
            builder.AppendFormat("Device ID{0}{1}{2}", m_Delimiter, deviceDefinition.DeviceId, Environment.NewLine);
            builder.AppendFormat("Device Product Number{0}{1}{2}", m_Delimiter, deviceDefinition.ProductNumber, Environment.NewLine);
            builder.AppendFormat("Device Serial Number{0}{1}{2}", m_Delimiter, deviceDefinition.SerialNumber, Environment.NewLine);
            builder.AppendFormat("Device Product Name{0}{1}{2}", m_Delimiter, deviceDefinition.ProductName, Environment.NewLine);
            builder.AppendFormat("Device Description{0}{1}{2}", m_Delimiter, deviceSession.Description, Environment.NewLine);
            builder.AppendLine();
            return Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// The two leading delimiters leave the timestamp and record status columns empty. Each
        /// sensor's description fills one cell and is followed by an empty cell, and each parameter
        /// adds two empty cells plus its spacing. With ";" and sensor "S1" holding one Point
        /// parameter, the row is ";;S1;;;;;".
        /// </summary>
        private byte[] CreateSensorHeader(IEnumerable<KeyValuePair<SensorSession, IList<ParameterSession>>> dict)
        {
            var builder = new StringBuilder();
            builder.Append(m_Delimiter);
            builder.Append(m_Delimiter);
            foreach (var kvp in dict)
            {
                var sensorSession = kvp.Key;
                builder.AppendFormat("{1}{0}{0}", m_Delimiter, sensorSession.Description);
                foreach (var parameterSession in kvp.Value)
                {
                    builder.AppendFormat("{0}{0}{1}", m_Delimiter, GetValueSpacing(parameterSession));
                }
            }
            builder.AppendLine();
            return Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Starts with an empty cell under the timestamp, then "Record Status". Each sensor adds
        /// its status and offset titles, and each parameter adds its description. A Point parameter
        /// "Temp" adds "Temp;;;": one cell for the name and two more cells that fill out its
        /// status, offset and value columns.
        /// </summary>
        private byte[] CreateDataDescriptionHeader(IEnumerable<KeyValuePair<SensorSession, IList<ParameterSession>>> dict)
        {
            var builder = new StringBuilder();
            builder.AppendFormat("{0}Record Status{0}", m_Delimiter);
            foreach (var kvp in dict)
            {
                builder.AppendFormat("Sensor Status{0}Sensor Time Offset{0}", m_Delimiter);
                foreach (var parameterSession in kvp.Value)
                {
                    builder.AppendFormat("{1}{0}{0}{2}", m_Delimiter, parameterSession.Description, GetValueSpacing(parameterSession));
                }
            }
            builder.AppendLine();
            return Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Builds the row that names each column's content and, for values, the unit.
        /// </summary>
        private byte[] CreateDataUnitHeader(IEnumerable<KeyValuePair<SensorSession, IList<ParameterSession>>> dict)
        {
            var builder = new StringBuilder();

            builder.AppendFormat("{0}{0}", m_Delimiter);
            // Sensor sessions without parameter sessions are left out here, so they add no cells
            // to this row.
            var parameterSessionsList = dict.Select((kvp => kvp.Value)).Where((parameterSessions => parameterSessions.Any())).ToList();
            foreach (var parameterSessions in parameterSessionsList)
            {
                // Two empty cells sit under the sensor's status and time offset columns.
                builder.AppendFormat("{0}{0}", m_Delimiter);
                foreach (var parameterSession in parameterSessions)
                {
                    builder.AppendFormat("Status{0}", m_Delimiter);
                    builder.AppendFormat("Time Offset{0}", m_Delimiter);
                    // A Point parameter with unit "m" ends with "Value [m];"; a time series of 3
                    // samples ends with "Value [m];;;" instead.
                    builder.AppendFormat("Value [{0}]{1}", parameterSession.Unit, GetValueSpacing(parameterSession));
                }
            }
            builder.AppendLine();
            return Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Builds one output line per record number in the builder and flushes it when the next
        /// record begins. Each row appends a sensor head when the sensor changes, a status and
        /// offset pair for the first element of a parameter, and then its value.
        /// </summary>
        private void CreateRecordValues(FileStream stream, IExportSource repos, IEnumerable<ParameterValueSummaryView> sensorRecords, long recordCount, IProgress<IDataProgress> progressReporter, CancellationToken token)
        {
            var builder = new StringBuilder();
            // -1 serves as the "no record yet" and "no sensor yet" value, so the first row always
            // starts a record and a sensor head. The flush before that first record writes nothing
            // because the builder is still empty.
            long recordNumber = -1;
            long sensorSessionId = -1;
            try
            {
                foreach (var sensorRecord in sensorRecords)
                {
                    token.ThrowIfCancellationRequested();

                    if (recordNumber != sensorRecord.RecordNumber)
                    {
                        // The sensor is reset on each record so that the first sensor of a record
                        // gets its head even when it is the same sensor as the last row.
                        sensorSessionId = -1;
                        WriteToStream(stream, builder);
                        recordNumber = sensorRecord.RecordNumber;
                        // Progress is reported only on record numbers divisible by 100, e.g. 100,
                        // 200, and so on.
                        if ((recordNumber % 100) == 0)
                            ReportProgress(progressReporter, string.Format("Exporting record {0} of {1}", recordNumber, recordCount), recordNumber, recordCount);
                        WriteRecordHead(sensorRecord, builder, repos);
                    }
                    if (sensorSessionId != sensorRecord.SensorSession_id)
                    {
                        sensorSessionId = WrtieSensorHead(sensorRecord, builder, repos);
                    }
                    // A null ArrayIndex counts as 0. The status and time offset go only before the
                    // first element, so an array with indexes 0..2 yields status;offset;v0;v1;v2;.
                    if (sensorRecord.ArrayIndex.GetValueOrDefault(0) == 0)
                    {
                        WriteValueStatusAndTimeOffset(sensorRecord, builder, repos);
                    }
                    WriteSensorValue(sensorRecord, builder);
                }
            }
            finally
            {
                // The finally block flushes the pending line even when cancellation or an error
                // ends the loop.
                WriteToStream(stream, builder); 
            }
        }

        private void WriteValueStatusAndTimeOffset(ParameterValueSummaryView sensorRecord, StringBuilder stringBuilder, IExportSource repos)
        {
            stringBuilder.AppendFormat("{0}{1}", GetStatusCode(sensorRecord.ParameterValueStatusElementId, repos), m_Delimiter);
            stringBuilder.AppendFormat("{0}{1}", GetTimeOffset(sensorRecord.ValueTimeOffset), m_Delimiter);
        }

        private void WriteSensorValue(ParameterValueSummaryView sensorRecord, StringBuilder stringBuilder)
        {
            stringBuilder.AppendFormat("{0}{1}", sensorRecord.Value.ToString(m_Culture), m_Delimiter);
        }

        private long WrtieSensorHead(ParameterValueSummaryView sensorRecord, StringBuilder stringBuilder, IExportSource repos)
        {
            // Writes the sensor status code and sensor time offset. It returns the sensor session
            // id so the caller can tell when the next sensor begins.
            stringBuilder.AppendFormat("{1}{0}{2}{0}", m_Delimiter, GetStatusCode(sensorRecord.SensorOutputStatusElementId, repos), GetTimeOffset(sensorRecord.SensorTimeOffset));
            return sensorRecord.SensorSession_id;
        }

        private void WriteRecordHead(ParameterValueSummaryView sensorRecord, StringBuilder stringBuilder, IExportSource repos)
        {
            // The record line starts with the timestamp, formatted with the export culture,
            // followed by the record status code.
            stringBuilder.AppendFormat("{1}{0}{2}{0}", m_Delimiter, sensorRecord.Timestamp.ToString(m_Culture), GetStatusCode(sensorRecord.DataRecordStatusElementId, repos));
        }

        /// <summary>
        /// A null id gives the configured OK text. Otherwise the numeric Code of the StatusElement
        /// is read once per id, stored as a string and served from the cache after that.
        /// </summary>
        private string GetStatusCode(long? statusId, IExportSource repos)
        {
            if (statusId.HasValue)
            {
                string status;
                if (!m_StatusCache.TryGetValue(statusId.Value, out status))
                {
                    status = repos.Single<long>("select Code from StatusElement where Id = @0", statusId.GetValueOrDefault()).ToString();
                    m_StatusCache.Add(statusId.Value, status);
                }
                return status;
            }
            return m_StatusOk;
        }

        /// <summary>
        /// Ends the buffered line, writes it as UTF-8 and clears the builder. An empty builder
        /// writes nothing, not even a line break.
        /// </summary>
        private static void WriteToStream(FileStream stream, StringBuilder stringBuilder)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.AppendLine();
                byte[] buffer = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                stream.Write(buffer, 0, buffer.Length);
                stringBuilder.Clear();
            }
        }

        /// <summary>
        /// A null offset gives the configured placeholder; any other value is formatted with the
        /// export culture.
        /// </summary>
        private string GetTimeOffset(double? timeOffset)
        {
            if (!timeOffset.HasValue)
            {
                return m_EmptyTimeOffset;
            }
            return timeOffset.Value.ToString(m_Culture);
        }

        /// <summary>
        /// Returns the delimiters that follow a parameter's leading cell in the headers. Point and
        /// unrecognised types get one delimiter. TimeSeries, Spectrum and Vector get one delimiter
        /// per sample, spectrum bin or dimension, so a 4-sample series gives ";;;;". A missing
        /// count gives an empty string.
        /// </summary>
        private string GetValueSpacing(ParameterSession parameterSession)
        {
            string str = m_Delimiter;
            if (parameterSession.ParameterType == (long)EParameterType.Point)
                str = m_Delimiter;
            else if (parameterSession.ParameterType == (long)EParameterType.TimeSeries)
                str = Enumerable.Range(0, (int)parameterSession.TimeSeriesNumberOfSamples.GetValueOrDefault()).Aggregate(string.Empty, (s, i) => s + m_Delimiter);
            else if (parameterSession.ParameterType == (long)EParameterType.Spectrum)
                str = Enumerable.Range(0, (int)parameterSession.SpectrumSize.GetValueOrDefault()).Aggregate(string.Empty, (s, i) => s + m_Delimiter);
            else if (parameterSession.ParameterType == (long)EParameterType.Vector)
                str = Enumerable.Range(0, (int)parameterSession.VectorDimension.GetValueOrDefault()).Aggregate(string.Empty, (s, i) => s + m_Delimiter);
            return str;
        }
    }
}
