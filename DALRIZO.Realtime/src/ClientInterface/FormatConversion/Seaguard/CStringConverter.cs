using System;
using System.IO;
using System.Text;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    /// <summary>
    /// Reads and writes strings in the archive layout of a C++ CString: an optional Unicode marker
    /// (byte 0xFF, word 0xFFFE), the length as a byte, or 0xFF and a word, or 0xFF, 0xFFFF and a
    /// dword, then the characters (UTF-16 after the marker, single bytes without it).
    /// </summary>
    internal static class CStringConverter
    {
        private const ushort UnicodeMarker = 0xFFFE;

        internal static string ReadCString(BinaryReader reader)
        {
            bool unicode = false;
            uint length = reader.ReadByte();
            if (length == 0xFF)
            {
                length = reader.ReadUInt16();
                if (length == UnicodeMarker)
                {
                    unicode = true;
                    length = reader.ReadByte();
                    if (length == 0xFF)
                    {
                        length = reader.ReadUInt16();
                    }
                }
                if (length == 0xFFFF)
                {
                    length = reader.ReadUInt32();
                }
            }

            return unicode
                ? Encoding.Unicode.GetString(reader.ReadBytes((int)length * 2))
                : Encoding.GetEncoding(28591).GetString(reader.ReadBytes((int)length));
        }

        /// <summary>
        /// Writes the string as Unicode; a null string is written as an empty one.
        /// </summary>
        internal static void WriteCString(BinaryWriter writer, string value)
        {
            value = value ?? string.Empty;
            writer.Write((byte)0xFF);
            writer.Write(UnicodeMarker);
            if (value.Length < 0xFF)
            {
                writer.Write((byte)value.Length);
            }
            else
            {
                writer.Write((byte)0xFF);
                if (value.Length < 0xFFFE)
                {
                    writer.Write((ushort)value.Length);
                }
                else
                {
                    writer.Write((ushort)0xFFFF);
                    writer.Write((uint)value.Length);
                }
            }
            writer.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
