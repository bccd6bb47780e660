/*
 * Reads the hardware section of an Rdcp600 stream into read-only properties. Seven values arrive
 * as strings and are parsed with the invariant culture, so a '.' decimal sign is expected on any
 * machine. A final byte holds the pressure-sensor flag.
 */
using System.Globalization;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    [System.CLSCompliant(false)]
    public class HardwareConfig
    {
        public double SinglePing2mCell2mPingStd { get; private set; }

        public double SinglePing2mCell2mPingVertStd { get; private set; }

        public double MinBlankingDistance { get; private set; }

        public double MinBlankingDistanceHP { get; private set; }

        public double MinBlankDistSurface { get; private set; }

        public ushort Reference { get; private set; }

        public ushort TrdSlantAngle { get; private set; }

        public bool PressureSensorInstalled { get; private set; }

        internal void Read(BinaryReader reader)
        {
            // Values are read strictly in stream order, so reordering or skipping a statement
            // shifts every later value. Malformed text makes Parse throw and leaves the remaining
            // properties unset.
            this.SinglePing2mCell2mPingStd = double.Parse(reader.Read_NULL_TERMINATED_UNICODE(), NumberStyles.Float, CultureInfo.InvariantCulture);
            this.SinglePing2mCell2mPingVertStd = double.Parse(reader.Read_NULL_TERMINATED_UNICODE(), NumberStyles.Float, CultureInfo.InvariantCulture);
            // These three are parsed at single precision and then widened to double.
            this.MinBlankingDistance = float.Parse(reader.Read_NULL_TERMINATED_UNICODE(), NumberStyles.Float, CultureInfo.InvariantCulture);
            this.MinBlankingDistanceHP = float.Parse(reader.Read_NULL_TERMINATED_UNICODE(), NumberStyles.Float, CultureInfo.InvariantCulture);
            this.MinBlankDistSurface = float.Parse(reader.Read_NULL_TERMINATED_UNICODE(), NumberStyles.Float, CultureInfo.InvariantCulture);
            // ushort.Parse accepts 0 to 65535; anything outside that range throws
            // OverflowException.
            this.Reference = ushort.Parse(reader.Read_NULL_TERMINATED_UNICODE(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            this.TrdSlantAngle = ushort.Parse(reader.Read_NULL_TERMINATED_UNICODE(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            // Only a byte equal to 1 counts as installed; 0, 2 or any other value gives false.
            this.PressureSensorInstalled = reader.Read_BYTE() == 1;
        }
    }
}
