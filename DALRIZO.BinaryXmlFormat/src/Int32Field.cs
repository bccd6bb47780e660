/*
 * Stores a signed 32-bit integer in 4 bytes, and as invariant-culture digits.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class Int32Field : ValueField<int>
	{
		public override int SerializedLength { get { return 4; } }

		public Int32Field(Object value) : base(value) { }

		protected override bool TryParse(string text, out int value)
		{
			// NumberStyles.Integer allows white space and a leading sign but no separators, so
			// "1,000" fails and leaves 0.
			return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		protected override int FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToInt32(buffer, offset);
		}

		protected override byte[] ToBytes(int value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
