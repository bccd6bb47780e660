/*
 * Turns RTOutSchema Device records into delimited CSV text; each CreateRecord call returns only
 * the lines that record adds. The instance remembers the last device and data session ids, so
 * header lines are written on the first call and again only when a session changes, and calls on
 * one instance must run one at a time. Three line writers walk the same nodes of the record's
 * first Data entry in the same order, which keeps header cells over their value cells. Numbers are
 * rewritten for the chosen culture's decimal sign, and missing values become the spreadsheet
 * formula =NA().
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
    public class XmlToCsvConverter
    {
        public const string DefaultDecimalSeparator = ".";
        /// <summary>
        /// Matches the first run of digits, a dot and more digits anywhere in the text. The
        /// Decimals group sets how many places are kept when reformatting: "12.340" yields 3.
        /// </summary>
        public const string ValueRegexString = @"\d+\.(?<Decimals>\d+)";

        /// <summary>
        /// Written in place of missing or empty values, so a spreadsheet shows a not-available
        /// marker instead of a blank cell.
        /// </summary>
        private const string NaN = @"=NA()";
        private readonly CultureInfo m_Culture;
        private readonly string m_Delimiter;
        private readonly Regex m_ValueRegex = new Regex(ValueRegexString);

        /// <summary>
        /// The record being written. CreateRecord sets it and every helper below reads it, so the
        /// helpers only work during a CreateRecord call.
        /// </summary>
        private DALRIZO.Realtime.RTOutSchema.Device m_CurrentDeviceRecord;
        /// <summary>
        /// Created fresh on each CreateRecord call; all helpers append to it.
        /// </summary>
        private StringBuilder m_CurrentRecordBuilder;

        /// <summary>
        /// Session id of the first Data entry last seen; while it is null, every call rewrites the
        /// sensor header lines.
        /// </summary>
        private string m_DataSessionId;

        private string m_DeviceSessionId;

        /// <summary>
        /// True until the first record, which gets the device header with no blank line before it.
        /// </summary>
        private bool m_WriteHeaders = true;

        public XmlToCsvConverter(CultureInfo culture, string delimiter)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture", @"The culture cannot be null.");
            }

            if (string.IsNullOrEmpty(delimiter))
            {
                throw new ArgumentNullException("delimiter", @"The delimiter cannot be null or empty.");
            }

            this.m_Culture = culture;
            this.m_Delimiter = delimiter;
            // A delimiter equal to the decimal sign, such as ',' with a culture that writes 1,5,
            // would split every decimal number across two cells.
            if (culture.NumberFormat.NumberDecimalSeparator == delimiter)
            {
                throw new InvalidOperationException("The selected delimiter cannot be identical to the decimal sign in the selected culture.");
            }
        }

        public string CreateRecord(DALRIZO.Realtime.RTOutSchema.Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device", @"The device object cannot be null.");
            }

            this.m_CurrentDeviceRecord = device;

            // Only the first Data entry's session id is compared; later entries are ignored.
            string deviceSessionId = this.m_CurrentDeviceRecord.SessionID;
            string dataSessionId = null;
            if ((this.m_CurrentDeviceRecord.Data != null) && (this.m_CurrentDeviceRecord.Data.Count > 0))
            {
                dataSessionId = this.m_CurrentDeviceRecord.Data[0].SessionID;
            }

            this.m_CurrentRecordBuilder = new StringBuilder();

            // The first call writes the device header directly. Later calls repeat it, after a
            // blank line, only when the device session id differs from the one last written.
            if (this.m_WriteHeaders)
            {
                this.AppendDeviceHeader();
                this.m_WriteHeaders = false;
                this.m_DeviceSessionId = deviceSessionId;
            }
            else if (deviceSessionId != this.m_DeviceSessionId)
            {
                this.m_CurrentRecordBuilder.AppendLine();
                this.AppendDeviceHeader();
                this.m_DeviceSessionId = deviceSessionId;
            }

            // A null stored id always passes this test, so a record without data, or one whose
            // first entry has no session id, rewrites the header pair on every call. Otherwise the
            // pair is written only when the data session id changes, with a blank line before it.
            if ((this.m_DataSessionId == null) || (dataSessionId != this.m_DataSessionId))
            {
                this.m_CurrentRecordBuilder.AppendLine();
                this.WriteLine(this.WriteSensorHeaderLine);
                this.WriteLine(this.WriteDataDescriptionHeaderLine);
                this.m_DataSessionId = dataSessionId;
            }

            // The values line puts the data timestamp in the first column, where both header lines
            // leave an empty cell.
            this.WriteLine(this.WriteRecordValuesLine, true);
            return this.m_CurrentRecordBuilder.ToString();
        }

        private void AppendDeviceHeader()
        {
            // Eleven column names need ten delimiters. Every value cell below ends in a delimiter
            // except the last, Reference.
            this.m_CurrentRecordBuilder.AppendFormat(
                "Device ID{1}Product Number{1}Serial Number{1}Product Name{1}Descr{1}Session ID{1}Location{1}Geographic Position{1}Vertical Position{1}Owner{1}Reference{0}", 
                Environment.NewLine,
                this.m_Delimiter);
            this.m_CurrentRecordBuilder.AppendFormat("{0}{1}", this.m_CurrentDeviceRecord.ID, this.m_Delimiter);
            this.m_CurrentRecordBuilder.AppendFormat("{0}{1}", this.m_CurrentDeviceRecord.ProdNo, this.m_Delimiter);
            this.m_CurrentRecordBuilder.AppendFormat("{0}{1}", this.m_CurrentDeviceRecord.SerialNo, this.m_Delimiter);
            this.m_CurrentRecordBuilder.AppendFormat("{0}{1}", this.m_CurrentDeviceRecord.ProdName, this.m_Delimiter);
            this.m_CurrentRecordBuilder.AppendFormat("{0}{1}", this.m_CurrentDeviceRecord.Descr, this.m_Delimiter);
            this.m_CurrentRecordBuilder.AppendFormat("{0}{1}", this.m_CurrentDeviceRecord.SessionID, this.m_Delimiter);
            if (this.m_CurrentDeviceRecord.SystemInformation != null)
            {
                this.m_CurrentRecordBuilder.AppendFormat(
                    "{0}{1}",
                    this.m_CurrentDeviceRecord.GetSystemInfoValueOrDefault(DALRIZO.Realtime.RTOutSchema.ESystemParameter.Location, string.Empty),
                    this.m_Delimiter);
                this.m_CurrentRecordBuilder.AppendFormat(
                    "{0}{1}",
                    this.m_CurrentDeviceRecord.GetSystemInfoValueOrDefault(DALRIZO.Realtime.RTOutSchema.ESystemParameter.GeoPosition, string.Empty),
                    this.m_Delimiter);
                this.m_CurrentRecordBuilder.AppendFormat(
                    "{0}{1}",
                    this.m_CurrentDeviceRecord.GetSystemInfoValueOrDefault(DALRIZO.Realtime.RTOutSchema.ESystemParameter.VerticalPosition, string.Empty),
                    this.m_Delimiter);
                this.m_CurrentRecordBuilder.AppendFormat(
                    "{0}{1}",
                    this.m_CurrentDeviceRecord.GetSystemInfoValueOrDefault(DALRIZO.Realtime.RTOutSchema.ESystemParameter.Owner, string.Empty),
                    this.m_Delimiter);
                this.m_CurrentRecordBuilder.AppendFormat(
                    "{0}",
                    this.m_CurrentDeviceRecord.GetSystemInfoValueOrDefault(DALRIZO.Realtime.RTOutSchema.ESystemParameter.Reference, string.Empty));
            }
            else
            {
                // Six cells with their delimiters are already written. Four more delimiters bring
                // the row to ten, which leaves the five system columns empty and matches the
                // header's column count.
                this.m_CurrentRecordBuilder.Append(this.m_Delimiter + this.m_Delimiter + this.m_Delimiter + this.m_Delimiter);
            }

            this.m_CurrentRecordBuilder.AppendLine();
        }

        /// <summary>
        /// Builds one line by passing each usable node of the first Data entry to the given writer,
        /// system nodes before sensor nodes. Nodes whose Parameters or Point list is null are
        /// skipped in all three lines alike, so the columns still match. With no data, the line is
        /// just a line break.
        /// </summary>
        private void WriteLine(Action<DALRIZO.Realtime.RTOutSchema.DataNode> dataNodeAction, bool includeTimestampInFirstColumn = false)
        {
            if ((this.m_CurrentDeviceRecord.Data != null) && (this.m_CurrentDeviceRecord.Data.Count > 0))
            {
                DALRIZO.Realtime.RTOutSchema.Data data = this.m_CurrentDeviceRecord.Data[0];
                if (includeTimestampInFirstColumn)
                {
                    // Timestamp is formatted with the converter's culture rather than the
                    // thread's.
                    this.WriteCell(data.Time.ToString(this.m_Culture), 1);
                }
                else
                {
                    this.WriteCell(1);
                }

                if (data.SystemData != null)
                {
                    foreach (DALRIZO.Realtime.RTOutSchema.DataNode dataNode in data.SystemData)
                    {
                        if ((dataNode.Parameters != null) && (dataNode.Parameters.Point != null))
                        {
                            dataNodeAction(dataNode);
                        }
                    }
                }

                if (data.SensorData != null)
                {
                    foreach (DALRIZO.Realtime.RTOutSchema.SensorData dataNode in data.SensorData)
                    {
                        if ((dataNode.Parameters != null) && (dataNode.Parameters.Point != null))
                        {
                            dataNodeAction(dataNode);
                        }
                    }
                }
            }

            this.m_CurrentRecordBuilder.AppendLine();
        }

        private void WriteSensorHeaderLine(DALRIZO.Realtime.RTOutSchema.DataNode dataNode)
        {
            string nodeDescription;
            if (string.IsNullOrEmpty(dataNode.Descr))
            {
                // With no description, the node's type picks the fallback label.
                nodeDescription = dataNode is DALRIZO.Realtime.RTOutSchema.SensorData ? @"Sensor Data" : @"System Data";
            }
            else
            {
                nodeDescription = dataNode.Descr;
            }

            // The name and one empty cell sit over the node's status and time-offset columns.
            this.WriteCell(nodeDescription, 1);
            this.WriteCell(1);
            foreach (DALRIZO.Realtime.RTOutSchema.Parameter parameter in dataNode.Parameters.Point)
            {
                this.WriteCell(1);
                this.WriteCell(1);
                this.WriteCell(1);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.TimeSeries timeSeries in dataNode.Parameters.TimeSeries)
            {
                // The int argument binds to WriteCell(int), so this writes NumSamples empty cells
                // (at least one) rather than the count itself. They span the array's values in the
                // data line, and two more cells cover its status and offset: NumSamples 4 reserves
                // 6 columns.
                this.WriteCell(timeSeries.NumSamples);
                this.WriteCell(1);
                this.WriteCell(1);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.Vector vector in dataNode.Parameters.Vector)
            {
                this.WriteCell(vector.Dimension);
                this.WriteCell(1);
                this.WriteCell(1);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.Spectrum spectrum in dataNode.Parameters.Spectrum)
            {
                this.WriteCell(spectrum.Size);
                this.WriteCell(1);
                this.WriteCell(1);
            }
        }

        private void WriteDataDescriptionHeaderLine(DALRIZO.Realtime.RTOutSchema.DataNode dataNode)
        {
            // Each label spans as many cells as the values line writes beneath it: one for a
            // point, and the sample count, dimension or size for an array.
            this.WriteCell("Sensor Status", 1);
            this.WriteCell("Sensor Time Offset", 1);
            foreach (DALRIZO.Realtime.RTOutSchema.Parameter parameter in dataNode.Parameters.Point)
            {
                this.WriteCell(GetParameterDescription(parameter), 1);
                this.WriteCell("Status", 1);
                this.WriteCell("Time Offset", 1);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.TimeSeries timeSeries in dataNode.Parameters.TimeSeries)
            {
                // The label fills the first of NumSamples cells, and WriteCell leaves the rest
                // empty.
                this.WriteCell(GetParameterDescription(timeSeries), timeSeries.NumSamples);
                this.WriteCell("Status", 1);
                this.WriteCell("Time Offset", 1);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.Vector vector in dataNode.Parameters.Vector)
            {
                this.WriteCell(GetParameterDescription(vector), vector.Dimension);
                this.WriteCell("Status", 1);
                this.WriteCell("Time Offset", 1);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.Spectrum spectrum in dataNode.Parameters.Spectrum)
            {
                this.WriteCell(GetParameterDescription(spectrum), spectrum.Size);
                this.WriteCell("Status", 1);
                this.WriteCell("Time Offset", 1);
            }
        }

        /// <summary>
        /// Column order must match both header lines exactly: first the node's status and offset,
        /// then for each point, time series, vector and spectrum its value cells, status and
        /// offset.
        /// </summary>
        private void WriteRecordValuesLine(DALRIZO.Realtime.RTOutSchema.DataNode dataNode)
        {
            this.WriteStatusCode(dataNode);
            this.WriteTimeOffset(dataNode);

            foreach (DALRIZO.Realtime.RTOutSchema.Parameter parameter in dataNode.Parameters.Point)
            {
                this.WriteValue(parameter);
                this.WriteStatusCode(parameter);
                this.WriteTimeOffset(parameter);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.TimeSeries timeSeries in dataNode.Parameters.TimeSeries)
            {
                this.WriteArrayValue(timeSeries, timeSeries.NumSamples);
                this.WriteStatusCode(timeSeries);
                this.WriteTimeOffset(timeSeries);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.Vector vector in dataNode.Parameters.Vector)
            {
                this.WriteArrayValue(vector, vector.Dimension);
                this.WriteStatusCode(vector);
                this.WriteTimeOffset(vector);
            }

            foreach (DALRIZO.Realtime.RTOutSchema.Spectrum spectrum in dataNode.Parameters.Spectrum)
            {
                this.WriteArrayValue(spectrum, spectrum.Size);
                this.WriteStatusCode(spectrum);
                this.WriteTimeOffset(spectrum);
            }
        }

        /// <summary>
        /// An unspecified status or offset still writes an empty cell so later columns stay in
        /// place.
        /// </summary>
        private void WriteStatusCode(DALRIZO.Realtime.RTOutSchema.DataNode dataNode)
        {
            if (dataNode.StatusCodeSpecified)
            {
                this.WriteCell(dataNode.StatusCode.ToString(), 1);
            }
            else
            {
                this.WriteCell(1);
            }
        }

        private void WriteTimeOffset(DALRIZO.Realtime.RTOutSchema.DataNode dataNode)
        {
            if (dataNode.TimeOffsetSpecified)
            {
                this.WriteCell(dataNode.TimeOffset.ToString(), 1);
            }
            else
            {
                this.WriteCell(1);
            }
        }

        private void WriteValue(DALRIZO.Realtime.RTOutSchema.Parameter parameter)
        {
            // A point value fills one cell; an empty or null value becomes =NA().
            if (!string.IsNullOrEmpty(parameter.Value))
            {
                this.WriteCell(this.ConvertValueToCulture(parameter.Value), 1);
            }
            else
            {
                this.WriteCell(NaN, 1);
            }
        }

        private void WriteArrayValue(DALRIZO.Realtime.RTOutSchema.Parameter parameter, int numberOfSamples)
        {
            string[] values;
            if (string.IsNullOrEmpty(parameter.Value))
            {
                values = new string[0];
            }
            else
            {
                // Array values come as one ';'-separated string and are split into samples here.
                values = parameter.Value.Split(new[] { ';' });
            }

            // Exactly numberOfSamples cells are written. Missing or empty samples become =NA() and
            // extra ones are dropped, so "1.5;;2" with four samples gives 1.5, =NA(), 2, =NA().
            for (int i = 0; i < numberOfSamples; i++)
            {
                if (i < values.Length)
                {
                    if (!string.IsNullOrEmpty(values[i]))
                    {
                        this.WriteCell(this.ConvertValueToCulture(values[i]), 1);
                    }
                    else
                    {
                        this.WriteCell(NaN, 1);
                    }
                }
                else
                {
                    this.WriteCell(NaN, 1);
                }
            }
        }

        private void WriteStatusCode(DALRIZO.Realtime.RTOutSchema.Parameter parameter)
        {
            if (parameter.StatusCodeSpecified)
            {
                this.WriteCell(parameter.StatusCode.ToString(), 1);
            }
            else
            {
                this.WriteCell(1);
            }
        }

        private void WriteTimeOffset(DALRIZO.Realtime.RTOutSchema.Parameter parameter)
        {
            // Unlike the node overload, a parameter also needs TimeOffsetSupport before its offset
            // is printed.
            if (parameter.TimeOffsetSupport && parameter.TimeOffsetSpecified)
            {
                this.WriteCell(parameter.TimeOffset.ToString(), 1);
            }
            else
            {
                this.WriteCell(1);
            }
        }

        /// <summary>
        /// Appends the text and then numberOfDelimiters delimiters, so the item fills the first
        /// cell and the rest of its span stays empty.
        /// </summary>
        private void WriteCell(string item, int numberOfDelimiters = 1)
        {
            this.m_CurrentRecordBuilder.Append(item);
            this.WriteCell(numberOfDelimiters);
        }

        private void WriteCell(int numberOfDelimiters = 1)
        {
            // At least one delimiter is written, so a zero or negative count still closes one
            // cell.
            numberOfDelimiters = Math.Max(numberOfDelimiters, 1);
            for (int i = 0; i < numberOfDelimiters; i++)
            {
                this.m_CurrentRecordBuilder.Append(this.m_Delimiter);
            }
        }

        private static string GetParameterDescription(DALRIZO.Realtime.RTOutSchema.Parameter parameter)
        {
            // Descr "Speed" with Unit "cm/s" gives "Speed (cm/s)"; with no unit, the description
            // stands alone.
            string parameterDescription = parameter.Descr;
            if (!string.IsNullOrEmpty(parameter.Unit))
            {
                parameterDescription += @" (" + parameter.Unit + @")";
            }

            return parameterDescription;
        }

        private string ConvertValueToCulture(string value)
        {
            // Incoming values use '.' as the decimal sign, so nothing needs rewriting when the
            // culture does too.
            if (this.m_Culture.NumberFormat.NumberDecimalSeparator == DefaultDecimalSeparator)
            {
                return value;
            }

            Match match = this.m_ValueRegex.Match(value);
            double doubleValue;
            // Text with no dot between digits, such as "17", needs no separator and is returned
            // unchanged. The same happens when the whole string fails to parse.
            if (match.Success)
            {
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                {
                    int decimals = match.Groups["Decimals"].Value.Length;
                    // Reformats with the same number of decimals in the target culture: "12.340"
                    // under a culture using ',' gives "12,340". "F" formatting adds no group
                    // separators.
                    value = doubleValue.ToString("F" + decimals, this.m_Culture);
                }
            }

            return value;
        }
    }
}
