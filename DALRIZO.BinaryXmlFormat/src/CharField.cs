/*
 * Stores one UTF-16 code unit in 2 bytes, and as text the single character itself.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class CharField : ValueField<char>
	{
		public override int SerializedLength { get { return 2; } }

		public CharField(Object value) : base(value) { }

		protected override bool TryParse(string text, out char value)
		{
			// char.TryParse succeeds only for text of exactly one character, so "ab" leaves the
			// default '\0'.
			return char.TryParse(text, out value);
		}

		protected override string ToText(char value)
		{
			return value.ToString();
		}

		protected override char FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToChar(buffer, offset);
		}

		protected override byte[] ToBytes(char value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
