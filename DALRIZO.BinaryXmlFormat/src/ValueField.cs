using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// A fixed-size value stored little-endian. The constructor takes the value as the field's own
	/// type (converted) or as invariant-culture text; text that does not parse leaves the default.
	/// </summary>
	internal abstract class ValueField<T> : Field
	{
		private T m_Value;

		public T Value { get { return m_Value; } set { m_Value = value; } }

		protected ValueField() { }

		protected ValueField(Object value)
		{
			if (value == null) return;
			var text = value as string;
			if (text != null)
				TryParse(text, out m_Value);
			else
				m_Value = Convert(value);
		}

		protected abstract bool TryParse(string text, out T value);

		protected virtual T Convert(object value)
		{
			return (T) System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		protected abstract string ToText(T value);
		protected abstract T FromBytes(byte[] buffer, int offset);
		protected abstract byte[] ToBytes(T value);

		public override object GetAsObject(Type expectedType)
		{
			if (expectedType == typeof(string)) return ToText(m_Value);
			return m_Value;
		}

		public override void Parse(byte[] buffer, int offset, ParseLog log)
		{
			VerifyThatBufferIsLargeEnough(buffer, offset);
			m_Value = FromBytes(buffer, offset);
		}

		public override byte[] Serialize()
		{
			return ToBytes(m_Value);
		}

		public override String ToString()
		{
			return ToText(m_Value);
		}
	}
}
