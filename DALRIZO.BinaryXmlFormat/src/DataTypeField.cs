/*
 * Stores an EDataType code as a UInt16 in 2 bytes, and as text the enum member name.
 */
using System;

namespace DALRIZO.BinaryXmlFormat
{
	internal class DataTypeField : ValueField<EDataType>
	{
		public override int SerializedLength { get { return 2; } }

		public DataTypeField() { }

		protected override bool TryParse(string text, out EDataType value)
		{
			// Enum.TryParse accepts a member name or its number written as text.
			return Enum.TryParse(text, out value);
		}

		protected override string ToText(EDataType value)
		{
			return value.ToString();
		}

		protected override EDataType FromBytes(byte[] buffer, int offset)
		{
			return (EDataType) BitConverter.ToUInt16(buffer, offset);
		}

		protected override byte[] ToBytes(EDataType value)
		{
			return BitConverter.GetBytes((ushort) value);
		}
	}
}
