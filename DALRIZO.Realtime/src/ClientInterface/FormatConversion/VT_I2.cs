using System;
using System.Globalization;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
    /// <summary>
    /// Represents a 2-byte (16-bit) signed binary value stored in little-endian notation.
    /// </summary>
    public class VT_I2 : VariantValue
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        public Int16 Value { get; private set; }

        /// <summary>
        /// Parses the string value into the current variant value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Number of bytes read.</returns>
        public override int Parse(string value)
        {
            // Parsing is invariant with a leading sign allowed. A value outside -32768..32767
            // throws OverflowException, and a non-number throws FormatException.
            Value = Int16.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
            // Always 2, the encoded size of an Int16, whatever the text length.
            return 2;
        }

        /// <summary>
        /// Reads a value from a binary reader.
        /// </summary>
        /// <param name="reader">The binary reader.</param>
        public override void Read(System.IO.BinaryReader reader)
        {
            // BinaryReader reads little-endian, which matches the stated storage format. Fewer
            // than 2 bytes left throws EndOfStreamException.
            Value = reader.ReadInt16();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string Serialize()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the value as a double.
        /// </summary>
        /// <returns>The value as double.</returns>
        public override double AsDouble()
        {
            return Value;
        }

        /// <summary>
        /// Writes the value to a binary writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void Write(BinaryWriter writer)
        {
            // Writes exactly 2 bytes little-endian, so Write followed by Read gives back the same
            // value.
            writer.Write(Value);
        }
    }
}
