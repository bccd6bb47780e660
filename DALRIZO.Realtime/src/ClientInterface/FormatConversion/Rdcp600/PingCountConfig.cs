/*
 * Reads the ping-count section: a flag byte that is true only when it equals 1, then a word read
 * into the parameter id.
 */
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    [System.CLSCompliant(false)]
    public class PingCountConfig
    {
        public bool PingCountAvailable { get; private set; }

        public ushort PingCountParamId { get; private set; }

        internal void Read(BinaryReader reader)
        {
            this.PingCountAvailable = reader.Read_BYTE() == 1;
            this.PingCountParamId = reader.Read_WORD();
        }
    }
}
