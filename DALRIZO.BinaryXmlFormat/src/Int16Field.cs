/*
 * Stores a signed 16-bit integer in 2 bytes, and as invariant-culture digits.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class Int16Field : ValueField<short>
	{
		public override int SerializedLength { get { return 2; } }

		public Int16Field(Object value) : base(value) { }

		protected override bool TryParse(string text, out short value)
		{
			// Text outside -32768 to 32767, such as "40000", fails and leaves 0;
			// NumberStyles.Integer allows surrounding white space and a leading sign.
			return short.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(short value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		protected override short FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToInt16(buffer, offset);
		}

		protected override byte[] ToBytes(short value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
