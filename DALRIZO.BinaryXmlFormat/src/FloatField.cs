/*
 * Stores a Float as its 4 IEEE 754 bytes, and as invariant-culture text.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class FloatField : ValueField<float>
	{
		public override int SerializedLength { get { return 4; } }

		public FloatField(Object value) : base(value) { }

		protected override bool TryParse(string text, out float value)
		{
			// NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
			// separator; text that fails leaves 0.
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(float value)
		{
			// "R" gives text that parses back to the same Float.
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		protected override float FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToSingle(buffer, offset);
		}

		protected override byte[] ToBytes(float value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
