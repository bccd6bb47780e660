/*
 * Holds a string with its serialized length: the UTF-8 byte count plus one for the zero byte. The
 * Value setter and Parse keep the two in step.
 */
using System;
using System.IO;
using System.Text;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// UTF-8 text ended by a zero byte.
	/// </summary>
	internal class TerminatedStringField : Field
	{
		private string m_Value = string.Empty;
		private int m_SerializedLength = 1;

		public override int SerializedLength { get { return m_SerializedLength; } }

		public string Value
		{
			get { return m_Value; }
			set
			{
				m_Value = value ?? string.Empty;
				// Counted in bytes, not characters: "é" is 2 UTF-8 bytes, so the length is 3.
				m_SerializedLength = Encoding.UTF8.GetByteCount(m_Value) + 1;
			}
		}

		public TerminatedStringField() { }

		public TerminatedStringField(Object value)
		{
			if (value != null) Value = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public override object GetAsObject(Type expectedType)
		{
			return m_Value;
		}

		public override void Parse(byte[] buffer, int offset, ParseLog log)
		{
			// Searches for the first zero byte from offset; an offset outside the buffer, or no
			// zero byte, gives -1.
			int end = offset >= 0 && offset < buffer.Length ? Array.IndexOf(buffer, (byte) 0, offset) : -1;
			if (end < 0)
				throw new InvalidDataException(string.Format("No terminated string at offset {0}.", offset));
			m_Value = Encoding.UTF8.GetString(buffer, offset, end - offset);
			// The length includes the terminator, so the next field starts after it.
			m_SerializedLength = end - offset + 1;
		}

		public override byte[] Serialize()
		{
			// The new array is all zero, so its last byte is the terminator.
			var data = new byte[m_SerializedLength];
			Encoding.UTF8.GetBytes(m_Value, 0, m_Value.Length, data, 0);
			return data;
		}

		public override String ToString()
		{
			return m_Value;
		}
	}
}
