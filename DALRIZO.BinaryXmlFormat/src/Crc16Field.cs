using System.IO;
using DALRIZO.Utilities;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// CRC-16 (CCITT, reflected, initial value 0xFFFF) of the bytes before it in a section.
	/// </summary>
	internal class Crc16Field : UInt16Field
	{
		public const int Length = 2;

		public void CalculateCrc(byte[] data)
		{
			Value = (ushort) Crc16.GenerateCrc(data);
		}

		/// <summary>
		/// Throws when the CRC of the given bytes differs from the stored one.
		/// </summary>
		public void VerifyCrc(byte[] buffer, int offset, int count)
		{
			int crc = Crc16.GenerateCrc(buffer, offset, count);
			if (crc != Value)
				throw new InvalidDataException(string.Format("CRC mismatch at offset {0}: stored 0x{1:X4}, calculated 0x{2:X4}.", offset + count, Value, crc));
		}
	}
}
