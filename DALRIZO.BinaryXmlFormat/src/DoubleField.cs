/*
 * Stores a Double as its 8 IEEE 754 bytes, and as invariant-culture text.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class DoubleField : ValueField<double>
	{
		public override int SerializedLength { get { return 8; } }

		public DoubleField(Object value) : base(value) { }

		protected override bool TryParse(string text, out double value)
		{
			// NumberStyles.Float accepts a sign, a decimal point and an exponent such as "1.5E-3",
			// but no thousands separator.
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(double value)
		{
			// The "R" format gives text that parses back to the same Double.
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		protected override double FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToDouble(buffer, offset);
		}

		protected override byte[] ToBytes(double value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
