/*
 * One parameter sample in a binary block: id, value and status, read in that fixed order, with
 * decimalFormat applied only to the value.
 */
using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
	[CLSCompliant(false)]
	public class ParameterValue
	{
		public ushort Id { get; private set; }

		public double Value { get; private set; }

		public EParameterStatus Status { get; private set; }

		public override string ToString()
		{
			return "ID: " + Id + ", Value: " + Value + ", Status: " + Status;
		}

		internal void Read(BinaryReader reader, EDecimalFormat decimalFormat)
		{
			Id = reader.Read_WORD();
			Value = reader.Read_DOUBLE(decimalFormat);
			Status = (EParameterStatus) reader.Read_BYTE();
		}
	}
}
