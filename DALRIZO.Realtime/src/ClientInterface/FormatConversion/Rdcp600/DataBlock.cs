using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// Represents a Rdcp600 data block.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design","CA1034:NestedTypesShouldNotBeVisible")]
    [CLSCompliant(false)]
    public class DataBlock
    {
        /// <summary>
        /// Gets the block identifier.
        /// </summary>
        public uint BlockId { get; private set; }

        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Gets the parameter count.
        /// </summary>
        public uint ParameterCount { get; private set; }

        /// <summary>
        /// Gets the parameter values.
        /// </summary>
        public ParameterValueCollection ParameterValues { get; private set; }

        /// <summary>
        /// Gets the next record pointer.
        /// </summary>
        public uint NextRecordPointer { get; private set; }//Uint32

        /// <summary>
        /// Gets the next record file name.
        /// </summary>
        public string NextRecordFileName { get; private set; }
        
        /// <summary>
        /// Gets the record status bits.
        /// </summary>
        public ushort RecordStatusBits { get; private set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return Timestamp.ToString(CultureInfo.InvariantCulture) + " - " + ParameterCount + " parameters";
        }

        /// <summary>
        /// Reads a data block.
        /// </summary>
        /// <param name="reader">The binary reader.</param>
        /// <param name="timeFormat">The time format.</param>
        /// <param name="decimalFormat">The decimal format.</param>
        internal void Read(BinaryReader reader, DateTimeKind timeFormat, EDecimalFormat decimalFormat)
        {
            // Fields are read in their fixed binary order: id, FILETIME timestamp, count, values,
            // next pointer, file name, status word. Reordering these reads misaligns every later
            // field.
            BlockId = reader.Read_DWORD();
            Timestamp = reader.Read_FILETIME(timeFormat);
            ParameterCount = reader.Read_DWORD();
            ParameterValues = new ParameterValueCollection();

            // ParameterCount comes straight from the stream, so a corrupt count reads past the
            // block until the reader throws EndOfStreamException.
            for (int i = 0; i < ParameterCount; i++)
            {
                ParameterValue data = new ParameterValue();
                data.Read(reader, decimalFormat);
                // Every value is read to keep the stream position right, but only the first value
                // for a given Id is kept. Later duplicates are dropped, so ParameterValues.Count
                // can be less than ParameterCount.
                if (!ParameterValues.Contains(data.Id))
                {
                    ParameterValues.Add(data);
                }
            }
            NextRecordPointer = reader.Read_DWORD();
            NextRecordFileName = reader.Read_NULL_TERMINATED_UNICODE();
            RecordStatusBits = reader.Read_WORD();
        }

        /// <summary>
        /// Converts the current seaguard block into the real time format.
        /// </summary>
        /// <param name="device">The device to fill.</param>
        /// <param name="parameterLookupTable">The parameter lookup table.</param>
        internal void ConvertToRealTimeFormat(RTOutSchema.Device device, Dictionary<ushort, RTOutSchema.Parameter> parameterLookupTable)
        {
            device.Time = Timestamp;
            // Assumes device.Data already has at least one entry; an empty Data throws here.
            device.Data[0].Time = Timestamp;
            foreach (ParameterValue paramValue in ParameterValues)
            {
                RTOutSchema.Parameter parameter;
                // Values whose Id is missing from the lookup table are skipped without error, and
                // those parameters keep their earlier Value.
                if (parameterLookupTable.TryGetValue(paramValue.Id, out parameter))
                {
                    // The value is stored as an invariant-culture string, so the decimal separator
                    // is always '.'.
                    parameter.Value = paramValue.Value.ToInvString();
                }
            }
        }
    }
}
