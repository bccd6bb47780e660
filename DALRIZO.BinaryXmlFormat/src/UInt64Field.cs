/*
 * Stores an unsigned 64-bit integer in 8 bytes, and as invariant-culture digits.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class UInt64Field : ValueField<ulong>
	{
		public override int SerializedLength { get { return 8; } }

		public UInt64Field(Object value) : base(value) { }

		protected override bool TryParse(string text, out ulong value)
		{
			// Negative text such as "-1" fails and leaves 0; a non-string value goes through
			// Convert.ChangeType, which throws when it is out of range.
			return ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(ulong value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		protected override ulong FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToUInt64(buffer, offset);
		}

		protected override byte[] ToBytes(ulong value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
