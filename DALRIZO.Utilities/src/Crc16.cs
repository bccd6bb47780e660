using System;
using System.Collections.Generic;
using System.Collections;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// Compute CRCs of arbitrary Byte arrays with variable Widths.
    /// </summary>
    public static class Crc16
    {
        #region 16-bit Table variables

        /// <summary>
        /// s_CcittL is indexed by the low nibble and s_CcittH by the high nibble of the mixed byte.
        /// XORing the two entries performs a whole byte step without a 256-entry table.
        /// </summary>
        private static readonly int[] s_CcittH = new int[]
            {
              0x0000, 0x1081, 0x2102, 0x3183, 0x4204, 0x5285, 0x6306, 0x7387,
              0x8408, 0x9489, 0xa50a, 0xb58b, 0xc60c, 0xd68d, 0xe70e, 0xf78f
            };
        private static readonly int[] s_CcittL = new int[]
            {
              0x0000, 0x1189, 0x2312, 0x329b, 0x4624, 0x57ad, 0x6536, 0x74bf,
              0x8c48, 0x9dc1, 0xaf5a, 0xbed3, 0xca6c, 0xdbe5, 0xe97e, 0xf8f7
            };

        #endregion

        /// <summary>
        /// Calculates CRC for given data.
        /// </summary>
        /// <param name="buffer">Input data.</param>
        /// <returns>Crc of input data.</returns>
        /// <exception cref="ArgumentNullException">All exceptions from overloaded method.</exception>
        public static int GenerateCrc(char[] buffer)
        {
            return GenerateCrc(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Calculates CRC for given data.
        /// </summary>
        /// <param name="buffer">Input data (only part of it will be used).</param>
        /// <param name="offset">Index of first element to use for CRC calculations.</param>
        /// <param name="count">Total number of elements to use for CRC calculations.</param>
        /// <returns>Crc of input data.</returns>
        /// <exception cref="ArgumentNullException">Input buffer is null.</exception>
        /// <exception cref="ArgumentException">Input buffer is empty.</exception>
        public static int GenerateCrc(char[] buffer, int offset, int count)
        {
            CheckInput(buffer);

            // The register starts at 0xFFFF and is returned with no final inversion, so the result
            // always lies in 0..0xFFFF.
            int crc = 0xFFFF;

            // offset and count are not checked against the buffer: a range past the end throws
            // IndexOutOfRangeException, and count 0 returns 0xFFFF.
            for (int i = offset; i < offset + count; i++)
            {
                int s = (buffer[i] ^ crc) & 0xFF;
                // crc >> 8 drops the byte just consumed. Table entries fit in 16 bits, so the
                // register never exceeds 0xFFFF.
                crc = s_CcittL[s & 0xF] ^ s_CcittH[(s >> 4) & 0xF] ^ (crc >> 8);
            }

            return crc;
        }

        /// <summary>
        /// Calculates CRC for given data.
        /// </summary>
        /// <param name="buffer">Input data.</param>
        /// <returns>Crc of input data.</returns>
        /// <exception cref="ArgumentNullException">All exceptions from overloaded method.</exception>
        public static int GenerateCrc(byte[] buffer)
        {
            return GenerateCrc(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Calculates CRC for given data.
        /// </summary>
        /// <param name="buffer">Input data (only part of it will be used).</param>
        /// <param name="offset">Index of first element to use for CRC calculations.</param>
        /// <param name="count">Total number of elements to use for CRC calculations.</param>
        /// <returns>Crc of input data.</returns>
        /// <exception cref="ArgumentNullException">Input buffer is null.</exception>
        /// <exception cref="ArgumentException">Input buffer is empty.</exception>
        public static int GenerateCrc(byte[] buffer, int offset, int count)
        {
            CheckInput(buffer);

            int crc = 0xFFFF;

            // Same step as the char overload, with each byte entering whole; a byte array and a
            // char array holding the same values below 0x100 give the same CRC.
            for (int i = offset; i < offset + count; i++)
            {
                int s = (buffer[i] ^ crc) & 0xFF;
                crc = s_CcittL[s & 0xF] ^ s_CcittH[(s >> 4) & 0xF] ^ (crc >> 8);
            }

            return crc;
        }

        /// <summary>
        /// Calculates CRC for given string.
        /// </summary>
        /// <param name="data">Input data.</param>
        /// <returns>Crc of input data.</returns>
        /// <exception cref="ArgumentNullException">Input string is null.</exception>
        /// <exception cref="ArgumentException">Input string is empty.</exception>
        public static int GenerateCrc(string data)
        {
            // Rejects an empty string before conversion. Each char is then reduced to its low
            // byte, as in the char[] overload.
            CheckInput(data);

            return GenerateCrc(data.ToCharArray());
        }

        /// <summary>
        /// Checks CRC of a given data.
        /// </summary>
        /// <param name="buffer">Data to check.</param>
        /// <param name="controlCrc">CRC value for a given data.</param>
        /// <returns>true if data is OK, false if data is corupted.</returns>
        /// <exception cref="ArgumentNullException">All exceptions from overloaded method.</exception>
        public static bool CheckCrc(byte[] buffer, int controlCrc)
        {
            return CheckCrc(buffer, 0, buffer.Length, controlCrc);
        }

        /// <summary>
        /// Checks CRC of a given data.
        /// </summary>
        /// <param name="buffer">Data to check (only part of it will be used).</param>
        /// <param name="offset">Index of first element to use for CRC calculations.</param>
        /// <param name="count">Total number of elements to use for CRC calculations.</param>
        /// <param name="controlCrc">CRC value for a given data.</param>
        /// <returns>true if data is OK, false if data is corupted.</returns>
        /// <exception cref="ArgumentNullException">Input buffer is null.</exception>
        /// <exception cref="ArgumentException">Input buffer is empty.</exception>
        public static bool CheckCrc(byte[] buffer, int offset, int count, int controlCrc)
        {
            CheckInput(buffer);

            // controlCrc is compared as a whole int, so pass the unsigned 16-bit value: 0xF000 can
            // match, but the sign-extended short -4096 never does.
            int crc = GenerateCrc(buffer, offset, count);
            return crc == controlCrc;
        }

        /// <summary>
        /// Checks CRC of a given data.
        /// </summary>
        /// <param name="buffer">Data to check.</param>
        /// <param name="controlCrc">CRC value for a given data.</param>
        /// <returns>true if data is OK, false if data is corupted.</returns>
        /// <exception cref="ArgumentNullException">All exceptions from overloaded method.</exception>
        public static bool CheckCrc(char[] buffer, int controlCrc)
        {
            return CheckCrc(buffer, 0, buffer.Length, controlCrc);
        }

        /// <summary>
        /// Checks CRC of a given data.
        /// </summary>
        /// <param name="buffer">Data to check (only part of it will be used).</param>
        /// <param name="offset">Index of first element to use for CRC calculations.</param>
        /// <param name="count">Total number of elements to use for CRC calculations.</param>
        /// <param name="controlCrc">CRC value for a given data.</param>
        /// <returns>true if data is OK, false if data is corupted.</returns>
        /// <exception cref="ArgumentNullException">Input buffer is null.</exception>
        /// <exception cref="ArgumentException">Input buffer is empty.</exception>
        public static bool CheckCrc(char[] buffer, int offset, int count, int controlCrc)
        {
            CheckInput(buffer);

            // Same whole-int comparison as the byte overload; controlCrc must lie in 0..0xFFFF to
            // ever match.
            int crc = GenerateCrc(buffer, offset, count);
            return crc == controlCrc;
        }

        /// <summary>
        /// Checks CRC of a given data.
        /// </summary>
        /// <param name="data">Data to check.</param>
        /// <param name="controlCrc">CRC value for a given data.</param>
        /// <returns>true if data is OK, false if data is corupted.</returns>
        /// <exception cref="ArgumentNullException">All exceptions from overloaded method.</exception>
        public static bool CheckCrc(string data, int controlCrc)
        {
            // Checked here because ToCharArray runs before the char[] overload can reject
            // anything.
            CheckInput(data);

            return CheckCrc(data.ToCharArray(), controlCrc);
        }

        private static void CheckInput(string data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data", "Input string cannot be null.");
            }
            else if (data.Length < 1)
            {
                throw new ArgumentException("Input string cannot be empty.", "data");
            }
        }

        /// <summary>
        /// char[] binds to this overload. A null or zero-length buffer throws before any element is
        /// read.
        /// </summary>
        private static void CheckInput(ICollection<char> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data", "Input char array cannot be null.");
            }
            else if (data.Count < 1)
            {
                throw new ArgumentException("Input char array cannot be empty.", "data");
            }
        }

        /// <summary>
        /// byte[] binds to this overload, with the same null and empty rules as for char.
        /// </summary>
        private static void CheckInput(ICollection<byte> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data", "Input char array cannot be null.");
            }
            else if (data.Count < 1)
            {
                throw new ArgumentException("Input char array cannot be empty.", "data");
            }
        }
    }
}
