/*
 * Stores a Boolean as one byte, 1 for true and 0 for false, and as the text "true" or "false".
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class BooleanField : ValueField<bool>
	{
		public override int SerializedLength { get { return 1; } }

		public BooleanField() { }

		public BooleanField(Object value) : base(value) { }

		protected override bool TryParse(string text, out bool value)
		{
			// bool.TryParse ignores case, so "True" also parses.
			return bool.TryParse(text, out value);
		}

		protected override string ToText(bool value)
		{
			return value ? "true" : "false";
		}

		protected override bool FromBytes(byte[] buffer, int offset)
		{
			// Any nonzero byte reads as true, so a stored 2 also gives true.
			return buffer[offset] != 0;
		}

		protected override byte[] ToBytes(bool value)
		{
			return new[] { value ? (byte) 1 : (byte) 0 };
		}
	}
}
