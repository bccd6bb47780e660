/*
 * Reads one sensor description from a binary stream in a fixed layout: header fields, a parameter
 * count, that many block pointers, and then that many parameter blocks read one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    [CLSCompliant(false)]
    public class SensorBlock
    {
        public uint BlockId { get; private set; }
        public string SensorDescription { get; private set; }
        public uint SensorSerialNumber { get; private set; }
        public string SensorType { get; private set; }
        public DateTime CalibrationTime { get; private set; }
        public uint ParameterCount { get; private set; }
        public IList<uint> ParameterBlockPointers { get; private set; }
        public IList<ParameterBlock> ParameterBlocks { get; private set; }

        public override string ToString()
        {
            return SensorDescription + ", " + SensorSerialNumber + ", " + ParameterCount + " parameters";
        }

        /// <summary>
        /// Fields must be read in exactly this order because each helper takes bytes from the
        /// reader's current position; timeFormat is used only to interpret the calibration
        /// FILETIME.
        /// </summary>
        internal void Read(BinaryReader reader, DateTimeKind timeFormat)
        {
            BlockId = reader.Read_DWORD();
            SensorDescription = reader.Read_NULL_TERMINATED_UNICODE();
            SensorSerialNumber = reader.Read_DWORD();
            SensorType = reader.Read_NULL_TERMINATED_UNICODE();
            CalibrationTime = reader.Read_FILETIME(timeFormat);
            ParameterCount = reader.Read_DWORD();

            ParameterBlockPointers = new List<uint>();
            // ParameterCount drives both loops, so a count of 3 reads three DWORD pointers and
            // then three consecutive parameter blocks; the pointers are stored but not used to
            // seek.
            for (var i = 0; i < ParameterCount; ++i)
            {
                ParameterBlockPointers.Add(reader.Read_DWORD());
            }

            ParameterBlocks = new List<ParameterBlock>();
            for (var i = 0; i < ParameterCount; ++i)
            {
                var parameterBlock = new ParameterBlock();
                parameterBlock.Read(reader);
                ParameterBlocks.Add(parameterBlock);
            }
        }
    }
}
