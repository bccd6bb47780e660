using System;
using System.IO;
using System.Globalization;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
    /// <summary>
    /// Realizes 32 bit VT_I4 signed number. Note that this type of variant is a signed variant, hence
    /// replacing <see cref="VT_UI4"/>, the unsigned 32-bit variant.
    /// </summary>
    public class VT_I4 : VariantValue
    {
        /// <summary>
        /// 
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override int Parse(string value)
        {
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, but no
            // thousands separators. Values outside Int32 throw. The return value is the byte width
            // of the type.
            Value = Int32.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture); return 4;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="reader"></param>
        public override void Read(BinaryReader reader)
        {
            // Reads 4 bytes in little-endian order and must mirror Write.
            Value = reader.ReadInt32();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override double AsDouble()
        {
            // Every Int32 fits exactly in a double, so this conversion never loses precision.
            return (double) this.Value;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="writer"></param>
        public override void Write(BinaryWriter writer)
        {
            // Writes exactly 4 little-endian bytes, the same amount Read consumes.
            writer.Write(Value);
        } 
    }
}
