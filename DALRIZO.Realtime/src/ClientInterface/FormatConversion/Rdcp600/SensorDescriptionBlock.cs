using System;
using System.Collections.Generic;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// 
    /// </summary>
    [CLSCompliant(false)]
    public class SensorDescriptionBlock
    {

        /// <summary>
        /// Block ID (to check for errors).
        /// </summary>
        public UInt32 BlockId { get; private set; }

        /// <summary>
        /// Number of sensors described in this file.
        /// </summary>
        public UInt32 SensorCount { get; private set; }

        /// <summary>
        /// Pointers to <see cref="SensorBlock"/>s. Has <see cref="SensorCount"/> entries.
        /// </summary>
        public IList<UInt32> SensorBlockPointers { get; private set; }

        /// <summary>
        /// Reads the block ID, the count, then one 4-byte pointer per sensor. With SensorCount 3,
        /// this reads 4 + 4 + 3×4 = 20 bytes. BlockId is stored but not checked here.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            //DWORD           m_BlockID;              //ID identifying the type of block
            BlockId = reader.Read_DWORD();

            //DWORD           m_SensorCount;          //Number of sensorblocks ahead
            SensorCount = reader.Read_DWORD();

            //DWORD           *m_puSensorBlockPointer;//Pointers to sensor blocks
            SensorBlockPointers = new List<UInt32>();
            // The count comes from the file unchanged. int is compared with UInt32 through long
            // promotion, so the loop runs exactly SensorCount times.
            for (int i = 0; i < SensorCount; i++)
            {
                SensorBlockPointers.Add(reader.Read_DWORD());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // E.g. a block with 3 sensors prints "3 sensors".
            return String.Format("{0} sensors", this.SensorCount);
        }
    }
}
