/*
 * Holds a list of Floats that can be built from ';'-separated text or from any enumerable of
 * numbers. It is written as a UInt16 count followed by the 4-byte Floats.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// A UInt16 count followed by that many Float values. As text the values are ';'-separated.
	/// </summary>
	internal class FloatArrayField : Field
	{
		private float[] m_Value = new float[0];

		public override int SerializedLength { get { return 2 + 4 * m_Value.Length; } }

		public FloatArrayField(Object value)
		{
			// A null value leaves the empty array, which serializes as the 2-byte count 0.
			if (value == null) return;
			var text = value as string;
			if (text != null)
				m_Value = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new FloatField(x).Value).ToArray();
			else
				m_Value = ((IEnumerable) value).Cast<object>().Select(x => Convert.ToSingle(x, CultureInfo.InvariantCulture)).ToArray();
		}

		public override object GetAsObject(Type expectedType)
		{
			if (expectedType == typeof(string)) return ToString();
			// A copy, so a caller changing the array does not change the field.
			return m_Value.Clone();
		}

		public override void Parse(byte[] buffer, int offset, ParseLog log)
		{
			if (offset < 0 || offset + 2 > buffer.Length)
				throw new InvalidDataException(string.Format("FloatArrayField at offset {0} runs past the end of the data.", offset));
			// The count is read first because SerializedLength depends on it; a count of 3 makes
			// the check below ask for 2 + 12 = 14 bytes.
			m_Value = new float[BitConverter.ToUInt16(buffer, offset)];
			VerifyThatBufferIsLargeEnough(buffer, offset);
			for (int i = 0; i < m_Value.Length; i++)
				m_Value[i] = BitConverter.ToSingle(buffer, offset + 2 + 4 * i);
		}

		public override byte[] Serialize()
		{
			var data = new byte[SerializedLength];
			Array.Copy(BitConverter.GetBytes((ushort) m_Value.Length), data, 2);
			for (int i = 0; i < m_Value.Length; i++)
				Array.Copy(BitConverter.GetBytes(m_Value[i]), 0, data, 2 + 4 * i, 4);
			return data;
		}

		public override String ToString()
		{
			return string.Join(";", m_Value.Select(x => x.ToString("R", CultureInfo.InvariantCulture)));
		}
	}
}
