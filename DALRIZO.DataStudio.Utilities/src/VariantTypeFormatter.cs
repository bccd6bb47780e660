/*
 * Formats values after converting each one to the .NET type that a variant type name maps to
 * through VariantTypeConverter. The result, together with the format and provider, is passed to
 * FormatTools.Sprintf. Overloads without a provider use the invariant culture. The array overload
 * formats each value separately and returns the results in input order.
 */
using System;
using System.Globalization;
using System.Linq;
using DALRIZO.Utilities;
using FormatTools = DALRIZO.Utilities.FormatTools;
using VariantTypeConverter = DALRIZO.Utilities.VariantTypeConverter;

namespace DALRIZO.DataStudio.Utilities
{
    public static class VariantTypeFormatter
    {
        public static string[] Format(string format, string variantType, params object[] values)
        {
            return Format(format, CultureInfo.InvariantCulture, variantType, values);
        }

        public static string[] Format(string format, IFormatProvider formatProvider, string variantType, params object[] values)
        {
            // A null values array makes Select throw ArgumentNullException, and an empty array
            // yields an empty result.
            return values.Select(s => Format(format, formatProvider, variantType, s)).ToArray();
        }

        public static string Format(string format, string variantType, object value)
        {
            return Format(format, CultureInfo.InvariantCulture, variantType, value);
        }

        public static string Format(string format, IFormatProvider formatProvider, string variantType, object value)
        {
            return FormatTools.Sprintf(format, formatProvider, ConvertToVariantType(variantType, value));
        }

        private static object ConvertToVariantType(string variantType, object value)
        {
            var type = VariantTypeConverter.VariantToType(variantType);

            // An array type is converted like its element type, into one element. For example, a
            // variant mapped to int[] with value "42" becomes the int 42. An out-of-range value,
            // such as 300 for byte, makes Convert throw OverflowException. String input is parsed
            // with the current culture, not with formatProvider.
            if (type == typeof(byte) || type == typeof(byte[]))
                return Convert.ToByte(value);
            if (type == typeof(sbyte) || type == typeof(sbyte[]))
                return Convert.ToSByte(value);
            if (type == typeof(bool) || type == typeof(bool[]))
                return Convert.ToBoolean(value);
            if (type == typeof(ushort) || type == typeof(ushort[]))
                return Convert.ToUInt16(value);
            if (type == typeof(short) || type == typeof(short[]))
                return Convert.ToInt16(value);
            if (type == typeof(uint) || type == typeof(uint[]))
                return Convert.ToUInt32(value);
            if (type == typeof(int) || type == typeof(int[]))
                return Convert.ToInt32(value);
            if (type == typeof(ulong) || type == typeof(ulong[]))
                return Convert.ToUInt64(value);
            if (type == typeof(long) || type == typeof(long[]))
                return Convert.ToInt64(value);
            if (type == typeof(char) || type == typeof(char[]))
                return Convert.ToChar(value);
            if (type == typeof(float) || type == typeof(float[]))
                return Convert.ToSingle(value);
            if (type == typeof(double) || type == typeof(double[]))
                return Convert.ToDouble(value);
            if (type == typeof(decimal) || type == typeof(decimal[]))
                return Convert.ToDecimal(value);
            if (type == typeof(string) || type == typeof(string[]))
                return Convert.ToString(value);
            // Any mapped type not listed above passes the value through unchanged.
            return value;
        }
    }
}
