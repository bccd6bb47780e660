/*
 * Reads primitive, string and time values from a BinaryReader in little-endian order. Each call
 * advances the stream by the bytes it consumes, so callers must invoke them in the exact field
 * order of the record they decode, as the Rdcp600 config Read methods do.
 */
using System;
using System.IO;
using System.Text;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600 {
	internal static class BinaryReaderExtensions {		
		public static byte Read_BYTE(this BinaryReader reader) {
			return reader.ReadByte();
		}

		public static ushort Read_WORD(this BinaryReader reader) {
			return reader.ReadUInt16();
		}

		public static uint Read_DWORD(this BinaryReader reader) {
			return reader.ReadUInt32();
		}

		/// <summary>
		/// Defaults to an 8-byte double read.
		/// </summary>
		public static double Read_DOUBLE(this BinaryReader reader) {
			return Read_DOUBLE(reader, EDecimalFormat.Double);
		}

		/// <summary>
		/// Float reads 4 bytes and widens them to double. Double and IEEE both read 8 bytes. Any
		/// other enum value throws before anything is read.
		/// </summary>
		public static double Read_DOUBLE(this BinaryReader reader, EDecimalFormat decimalFormat) {
			switch (decimalFormat) {
				case EDecimalFormat.Float:
					return reader.ReadSingle();
				case EDecimalFormat.Double:
				case EDecimalFormat.IEEE:
					return reader.ReadDouble();
				default:
					throw new ArgumentOutOfRangeException("decimalFormat", "Unknown decimal format: " + decimalFormat);
			}
		}

		/// <summary>
		/// Always consumes 4 bytes but tests only the first: 1 gives true, while 0, 2 or 255 give
		/// false.
		/// </summary>
		public static bool Read_BOOL(this BinaryReader reader) {
			var bytes = reader.ReadBytes(4);
			return bytes[0] == 1;
		}

		/// <summary>
		/// Reads 2-byte UTF-16 units until a zero unit is found. The terminator is consumed but not
		/// appended, so an immediate terminator yields an empty string.
		/// </summary>
		public static string Read_NULL_TERMINATED_UNICODE(this BinaryReader reader) {
			var sb = new StringBuilder();
			while (true) {
				var bytes = reader.ReadBytes(2);
				if (bytes[0] == 0 && bytes[1] == 0)
					break;
				sb.Append(Encoding.Unicode.GetString(bytes));
			}
			return sb.ToString();
		}

		/// <summary>
		/// The length counts characters, so twice as many bytes are requested; for example, a
		/// length of 5 reads 10 bytes.
		/// </summary>
		public static string Read_UNICODE(this BinaryReader reader, int length) {
			var bytes = new byte[length * 2];
			reader.Read(bytes, 0, bytes.Length);
			return Encoding.Unicode.GetString(bytes);
		}

		/// <summary>
		/// Reads an 8-byte FILETIME count. Utc converts it without an offset, Local converts it to
		/// local time, and Unspecified throws.
		/// </summary>
		public static DateTime Read_FILETIME(this BinaryReader reader, DateTimeKind timeFormat) {
			var filetime = reader.ReadInt64();
			switch (timeFormat) {
				case DateTimeKind.Utc:
					return DateTime.FromFileTimeUtc(filetime);
				case DateTimeKind.Local:
					return DateTime.FromFileTime(filetime);
				default:
					throw new ArgumentOutOfRangeException("timeFormat", "Unknown time format: " + timeFormat);
			}
		}

		/// <summary>
		/// Consumes eight 2-byte fields, 16 bytes in this order, then leaves the conversion to
		/// SYSTEMTIME.ToDateTime with the requested kind.
		/// </summary>
		public static DateTime Read_SYSTEMTIME(this BinaryReader reader, DateTimeKind timeFormat) {
			SYSTEMTIME systemTime = new SYSTEMTIME();
			systemTime.Year = reader.Read_WORD();
			systemTime.Month = reader.Read_WORD();
			systemTime.DayOfWeek = reader.Read_WORD();
			systemTime.Day = reader.Read_WORD();
			systemTime.Hour = reader.Read_WORD();
			systemTime.Minute = reader.Read_WORD();
			systemTime.Second = reader.Read_WORD();
			systemTime.Milliseconds = reader.Read_WORD();

			return systemTime.ToDateTime(timeFormat);
		}
	}
}
