/*
 * Holds a pressure block read from a BinaryReader: a 1-byte availability flag, two 2-byte
 * parameter ids and a 4-byte integration time, 9 bytes in all.
 */
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600 {
    [System.CLSCompliant(false)]
    public class PressureConfig {
        public bool PressureAvailable { get;  private set; }
        public ushort RelativePressureParamId { get;  private set; }
        public ushort AbsolutePressureParamId { get;  private set; }
        public uint IntegrationTime { get;  private set; }

        /// <summary>
        /// The order of the reads must match the byte layout. Availability is true only when its
        /// byte is exactly 1.
        /// </summary>
        internal void Read(BinaryReader reader) {
            PressureAvailable = reader.Read_BYTE() == 1;
            RelativePressureParamId = reader.Read_WORD();
            AbsolutePressureParamId = reader.Read_WORD();
            IntegrationTime = reader.Read_DWORD();
        }
    }
}
