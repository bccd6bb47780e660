/*
 * Stores a DateTime as the Int64 from DateTime.ToBinary, which carries its Kind with the ticks,
 * and as round-trip ISO 8601 text.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class DateTimeField : ValueField<DateTime>
	{
		public override int SerializedLength { get { return 8; } }

		public DateTimeField(Object value) : base(value) { }

		protected override bool TryParse(string text, out DateTime value)
		{
			// RoundtripKind keeps the Kind that the "o" text marks, such as a trailing Z for UTC,
			// so text from ToText reads back the same.
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value);
		}

		protected override string ToText(DateTime value)
		{
			return value.ToString("o", CultureInfo.InvariantCulture);
		}

		protected override DateTime FromBytes(byte[] buffer, int offset)
		{
			return DateTime.FromBinary(BitConverter.ToInt64(buffer, offset));
		}

		protected override byte[] ToBytes(DateTime value)
		{
			return BitConverter.GetBytes(value.ToBinary());
		}
	}
}
