using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class DataTypeField : ValueField<EDataType>
	{
		public override int SerializedLength { get { return 2; } }

		public DataTypeField() { }

		public DataTypeField(Object value) : base(value) { }

		protected override bool TryParse(string text, out EDataType value)
		{
			return Enum.TryParse(text, out value);
		}

		protected override EDataType Convert(object value)
		{
			return (EDataType) System.Convert.ToUInt16(value, CultureInfo.InvariantCulture);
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
