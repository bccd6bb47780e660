/*
 * Stores a signed 64-bit integer in 8 bytes, and as invariant-culture digits.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class Int64Field : ValueField<long>
	{
		public override int SerializedLength { get { return 8; } }

		public Int64Field(Object value) : base(value) { }

		protected override bool TryParse(string text, out long value)
		{
			// Out-of-range text, or text with a decimal point such as "1.0", fails and leaves 0.
			return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(long value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		protected override long FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToInt64(buffer, offset);
		}

		protected override byte[] ToBytes(long value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
