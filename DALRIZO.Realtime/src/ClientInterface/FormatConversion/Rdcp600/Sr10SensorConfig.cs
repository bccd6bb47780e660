/*
 * Reads an SR10 sensor configuration block from a BinaryReader. It reads two DWORD ranges, then
 * six pairs, each an availability byte followed by a WORD parameter id. The fields must be read in
 * exactly this order, because each read advances the shared reader.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    using System;
    using DALRIZO.Realtime.RTOutSchema;
    using System.IO;

    [CLSCompliant(false)]
    public class Sr10SensorConfig
    {
        public uint TemperatureRange { get; private set; }
        public uint ConductivityRange { get; private set; }

        public bool ReferenceAvailable { get; private set; }
        public ushort ReferenceParamId { get; private set; }

        public bool TemperatureAvailable { get; private set; }
        public ushort TemperatureParamId { get; private set; }

        public bool ConductivityAvailable { get; private set; }
        public ushort ConductivityParamId { get; private set; }

        public bool Channel4Available { get; private set; }
        public ushort Channel4ParamId { get; private set; }

        public bool Channel5Available { get; private set; }
        public ushort Channel5ParamId { get; private set; }

        public bool Channel6Available { get; private set; }
        public ushort Channel6ParamId { get; private set; }

        /// <summary>
        /// The caller must place the reader at the start of this block. When this returns, the
        /// reader sits just past it.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            TemperatureRange = reader.Read_DWORD();
            ConductivityRange = reader.Read_DWORD();

            // Only a byte equal to 1 counts as available. 0, 2 or any other value reads as false,
            // and the parameter id is read either way.
            ReferenceAvailable = reader.Read_BYTE() == 1;
            ReferenceParamId = reader.Read_WORD();

            TemperatureAvailable = reader.Read_BYTE() == 1;
            TemperatureParamId = reader.Read_WORD();

            ConductivityAvailable = reader.Read_BYTE() == 1;
            ConductivityParamId = reader.Read_WORD();

            Channel4Available = reader.Read_BYTE() == 1;
            Channel4ParamId = reader.Read_WORD();

            Channel5Available = reader.Read_BYTE() == 1;
            Channel5ParamId = reader.Read_WORD();

            Channel6Available = reader.Read_BYTE() == 1;
            Channel6ParamId = reader.Read_WORD();
        }
    }
}
