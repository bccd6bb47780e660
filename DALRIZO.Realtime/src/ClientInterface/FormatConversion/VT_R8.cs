/*
 * Holds a double that is parsed from invariant-culture text, read and written as 8 binary bytes,
 * and serialized back to invariant text.
 */
using System.Globalization;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
    public class VT_R8 : VariantValue
    {
        public double Value { get; private set; }

        public override int Parse(string value)
        {
            Value = double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
            // Returns 8, the byte size of the value; text in another culture's format, such as
            // "1,5", throws FormatException instead of giving 1.5.
            return 8;
        }

        public override void Read(BinaryReader reader)
        {
            Value = reader.ReadDouble();
        }

        public override string Serialize()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public override double AsDouble()
        {
            return Value;
        }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(Value);
        }
    }
}
