using System;
using System.IO;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// A single value in a file, read from and written to its bytes.
	/// </summary>
	internal abstract class Field : FileComponent
	{
		public abstract int SerializedLength { get; }

		/// <summary>
		/// Returns the value as text (invariant culture) when a string is expected, else as the field's own type.
		/// </summary>
		public abstract object GetAsObject(Type expectedType);

		public abstract void Parse(byte[] buffer, int offset, ParseLog log);

		protected void VerifyThatBufferIsLargeEnough(byte[] buffer, int offset)
		{
			if (offset < 0 || offset + SerializedLength > buffer.Length)
				throw new InvalidDataException(string.Format("{0} at offset {1} runs past the end of the data ({2} bytes).", GetType().Name, offset, buffer.Length));
		}
	}
}
