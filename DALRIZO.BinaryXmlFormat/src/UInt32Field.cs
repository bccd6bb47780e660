/*
 * Stores an unsigned 32-bit integer in 4 bytes; the file header uses it for section offsets and
 * lengths.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class UInt32Field : ValueField<uint>
	{
		public override int SerializedLength { get { return 4; } }

		/// <summary>
		/// Starts at 0; FileHeader fills these by Parse or through Value before writing.
		/// </summary>
		public UInt32Field() { }

		public UInt32Field(Object value) : base(value) { }

		protected override bool TryParse(string text, out uint value)
		{
			// Negative text, or text above 4294967295, fails and leaves 0.
			return uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(uint value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		protected override uint FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToUInt32(buffer, offset);
		}

		protected override byte[] ToBytes(uint value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
