/*
 * Reads firmware and software version fields from a binary config section, turning numeric WORDs
 * and DWORDs into invariant-culture strings and reading names as null-terminated Unicode. Files of
 * version 1 or lower stop after the application fields, which leaves the sensor board and compass
 * properties null.
 */
using System.Globalization;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    public class VersionInfoConfig
    {
        public string DspVersion { get; private set; }
        public string DspBuild { get; private set; }
        public string PlatformName { get; private set; }
        public string PlatformVersion { get; private set; }
        public string PlatformBuild { get; private set; }
        public string ApplicationName { get; private set; }
        public string ApplicationVersion { get; private set; }
        public string ApplicationBuild { get; private set; }
        public string SensorboardSwVersion { get; private set; }
        public string SensorboardSwBuild { get; private set; }
        public string CompassSwVersion { get; private set; }
        public string CompassSwBuild { get; private set; }

        internal void Read(BinaryReader reader, ushort fileVersion)
        {
            DspVersion = reader.Read_WORD().ToString(CultureInfo.InvariantCulture);
            DspBuild = reader.Read_WORD().ToString(CultureInfo.InvariantCulture);
            PlatformName = reader.Read_NULL_TERMINATED_UNICODE();
            PlatformVersion = reader.Read_NULL_TERMINATED_UNICODE();
            PlatformBuild = reader.Read_NULL_TERMINATED_UNICODE();
            ApplicationName = reader.Read_NULL_TERMINATED_UNICODE();
            ApplicationVersion = reader.Read_NULL_TERMINATED_UNICODE();
            ApplicationBuild = reader.Read_NULL_TERMINATED_UNICODE();

            // Version 2 and later carry two extra sensor board DWORDs, a compass flag byte and two
            // compass DWORDs; for earlier versions reading ends here.
            if (fileVersion <= 1)
            {
                return;
            }

            uint val = reader.Read_DWORD();
            // A stored 0 or 0xFFFF becomes "N/A", and any other value, for example 1234, becomes
            // the text "1234".
            if (val == 0 || val == 0xFFFF)
            {
                SensorboardSwVersion = "N/A";
            }
            else
            {
                SensorboardSwVersion = val.ToString(CultureInfo.InvariantCulture);
            }

            val = reader.Read_DWORD();
            if (val == 0 || val == 0xFFFF)
            {
                SensorboardSwBuild = "N/A";
            }
            else
            {
                SensorboardSwBuild = val.ToString(CultureInfo.InvariantCulture);
            }

            // Both compass DWORDs are always read so the reader advances past them, but they are
            // shown only when the flag byte is exactly 0x01; any other flag value gives "N/A" for
            // both.
            bool hasCompass = reader.Read_BYTE() == 0x01;
            val = reader.Read_DWORD();
            CompassSwVersion = hasCompass ? val.ToString(CultureInfo.InvariantCulture) : "N/A";
            val = reader.Read_DWORD();
            CompassSwBuild = hasCompass ? val.ToString(CultureInfo.InvariantCulture) : "N/A";
        }
    }
}
