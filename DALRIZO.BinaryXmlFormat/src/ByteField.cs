/*
 * Stores one byte as a field: a single buffer byte on parse and serialize, and invariant-culture
 * decimal text when a string is requested.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class ByteField : Field
	{
		private byte m_Value;

		public override int SerializedLength { get { return 1; } }
		public byte Value { get { return m_Value; } set { m_Value = value; } }

		public ByteField() { }

		/// <summary>
		/// Strings are parsed as invariant integers, and the value is left at 0 if parsing fails.
		/// Any other non-null value must be a boxed byte, or the unboxing cast throws.
		/// </summary>
		public ByteField(Object value)
		{
			if (value == null) return;
			if (value.GetType() == typeof (string))
				byte.TryParse(
					(string) value,
					NumberStyles.Integer,
					CultureInfo.InvariantCulture,
					out m_Value);
			else
				m_Value = (byte) value;
		}

		public override object GetAsObject(Type expectedType)
		{
			// Other expected types get the boxed byte.
			if (expectedType == typeof(string)) return m_Value.ToString(CultureInfo.InvariantCulture);
			return m_Value;
		}

		public override void Parse(byte[] buffer, int offset, ParseLog log)
		{
			VerifyThatBufferIsLargeEnough(buffer, offset);
			m_Value = buffer[offset];
		}

		public override byte[] Serialize()
		{
			return new[] { m_Value };
		}

		public override String ToString()
		{
			return m_Value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
