using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// Represents a battery property of the collector
    /// holding information on what parameter ID is reserved for voltage
    /// as well as holds indication of whether voltage is available.
    /// </summary>
    [CLSCompliant(false)]
    public class BatteryConfig
    {
        /// <summary>
        /// Gets a boolean indicating whether the node will report battery voltage.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node will report battery voltage; otherwise, <c>false</c>.
        /// </value>
        public Boolean BatteryVoltageAvailable { get; private set; }

        /// <summary>
        /// Gets the parameter identifier for battery voltage if the node can report voltage.
        /// </summary>
        /// <value>The parameter identifier for battery voltage.</value>
        /// <remarks>
        /// Note that this property is not applicable if the node does not report battery voltage.
        /// </remarks>
        public UInt16 BatteryVoltageParamId { get; private set; }

        /// <summary>
        /// Reads one byte for the availability flag (only the value 1 means true) and then one word
        /// for the parameter id; the id is read even when voltage is not available.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            // Any byte other than 1, including 2 or 255, means voltage is not available.
            BatteryVoltageAvailable = reader.Read_BYTE() == 1 ? true : false;
            BatteryVoltageParamId = reader.Read_WORD();
        }
    }
}
