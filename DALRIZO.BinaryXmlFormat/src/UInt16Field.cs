/*
 * Stores an unsigned 16-bit integer in 2 bytes; data records use it for their value count and node
 * ids.
 */
using System;
using System.Globalization;

namespace DALRIZO.BinaryXmlFormat
{
	internal class UInt16Field : ValueField<ushort>
	{
		public override int SerializedLength { get { return 2; } }

		/// <summary>
		/// Starts at 0, for fields that Parse or the Value setter fills later.
		/// </summary>
		public UInt16Field() { }

		public UInt16Field(Object value) : base(value) { }

		protected override bool TryParse(string text, out ushort value)
		{
			// Negative text such as "-1", or text above 65535, fails and leaves 0.
			return ushort.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		protected override string ToText(ushort value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		protected override ushort FromBytes(byte[] buffer, int offset)
		{
			return BitConverter.ToUInt16(buffer, offset);
		}

		protected override byte[] ToBytes(ushort value)
		{
			return BitConverter.GetBytes(value);
		}
	}
}
