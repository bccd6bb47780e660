/*
 * Reads three byte flag and WORD id pairs in order, for depth, salinity and speed of sound. A flag
 * is true only when its byte equals 1.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    using System;
    using System.IO;
    using DALRIZO.Realtime.RTOutSchema;

    [CLSCompliant(false)]
    public class VirtualSensorConfig
    {
        public bool DepthAvailable { get; private set; }
        public ushort DepthParamId { get; private set; }

        public bool SalinityAvailable { get; private set; }
        public ushort SalinityParamId { get; private set; }

        public bool SpeedOfSoundAvailable { get; private set; }
        public ushort SpeedOfSoundParamId { get; private set; }

        /// <summary>
        /// Advances the shared reader past all three pairs.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            DepthAvailable = reader.Read_BYTE() == 1;
            DepthParamId = reader.Read_WORD();

            SalinityAvailable = reader.Read_BYTE() == 1;
            SalinityParamId = reader.Read_WORD();

            SpeedOfSoundAvailable = reader.Read_BYTE() == 1;
            SpeedOfSoundParamId = reader.Read_WORD();
        }
    }
}
