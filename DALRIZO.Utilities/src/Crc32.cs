/*
 * Computes a table-driven CRC-32 checksum over a byte array. The 256-entry lookup table is built
 * once, when the type is initialized, and every call only reads it. GenerateCrc starts from all
 * ones, folds in one byte per table lookup and inverts the result.
 */
using System;

namespace DALRIZO.Utilities
{
    public static class Crc32
    {
        private static readonly uint[] s_Table = InitializeCrc32();

        [CLSCompliant(false)]
        public static uint GenerateCrc(byte[] byteData)
        {
            // An empty array also throws ArgumentNullException, so no checksum exists for zero
            // bytes.
            if (byteData == null || byteData.Length < 1)
                throw new ArgumentNullException("byteData", "Input data cannot be null or empty.");

            uint crc = 0xFFFFFFFF;
            foreach (byte chr in byteData)
            {
                // The low byte of the running value XORed with the input byte picks the table
                // entry.
                byte idx = (byte)((crc & 0xFF) ^ chr);
                crc = (crc >> 8) ^ s_Table[idx];
            }
            return ~crc;
        }

        private static uint[] InitializeCrc32()
        {
            uint polynomial = 0xEDB88320;
            uint[] data = new uint[256];

            // Note that item counting in C# starts at zero
            for (uint i = 0; i < data.Length; i++)
            {
                uint itemValue = i;
                // Eight shift steps give each table entry the remainder of its index after a full
                // byte of bit-reflected polynomial division.
                for (int j = 8; j > 0; j--)
                {
                    if ((itemValue & 0x01) == 0x01)
                        itemValue = (itemValue >> 1) ^ polynomial;
                    else
                        itemValue >>= 1;
                }
                data[i] = itemValue;
            }
            return data;
        }
    }
}
