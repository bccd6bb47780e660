/*
 * Checks whether a string can be parsed as a given .NET type, or as the type named by a variant
 * code, and discards the parsed value. Test branches on the type. TestVariantType first maps a VT_
 * code through VariantTypeConverter and then calls Test. TestVariantArrayType splits a delimited
 * string and runs TestVariantType on each piece with an element code.
 */
using System;
using System.Globalization;

namespace DALRIZO.Utilities
{
    public static class TypeValidator
    {
        public static bool Test(Type type, string value, IFormatProvider format)
        {
            // Starts as true, so any type without a branch below passes, including array types and
            // null.
            bool isValid = true;

            if (type == typeof(bool))
            {
                bool aux;

                // bool.TryParse takes no format provider, so format is ignored here; only "true"
                // or "false", in any letter case, pass.
                isValid = bool.TryParse(value, out aux);
            }
            else if (type == typeof(byte))
            {
                byte aux;

                isValid = byte.TryParse(
                    value,
                    NumberStyles.Integer,
                    format,
                    out aux);
            }
            else if (type == typeof(sbyte))
            {
                sbyte aux;

                isValid = sbyte.TryParse(
                    value,
                    NumberStyles.Integer,
                    format,
                    out aux);
            }
            else if (type == typeof(ushort))
            {
                ushort aux;

                isValid = ushort.TryParse(
                    value,
                    NumberStyles.Integer,
                    format,
                    out aux);
            }
            else if (type == typeof(short))
            {
                short aux;

                isValid = short.TryParse(
                    value,
                    NumberStyles.Integer,
                    format,
                    out aux);
            }
            else if (type == typeof(uint))
            {
                uint aux;

                isValid = uint.TryParse(
                    value,
                    NumberStyles.Integer,
                    format,
                    out aux);
            }
            else if (type == typeof(int))
            {
                int aux;

                isValid = int.TryParse(
                    value,
                    NumberStyles.Integer,
                    format,
                    out aux);
            }
            else if (type == typeof(float))
            {
                float aux;

                // Float style allows a sign, a decimal point and an exponent, but not thousands
                // separators.
                isValid = float.TryParse(
                    value,
                    NumberStyles.Float,
                    format,
                    out aux);
            }
            else if (type == typeof(double))
            {
                double aux;

                isValid = double.TryParse(
                    value,
                    NumberStyles.Float,
                    format,
                    out aux);
            }
            else if (type == typeof(string))
            {
                // No validation
            }
            else if (type == typeof(DateTime))
            {
                DateTime aux;

                isValid = DateTime.TryParse(
                    value,
                    format,
                    DateTimeStyles.None,
                    out aux);
            }

            return isValid;
        }

        /// <summary>
        /// Validates a value from a variant structure.
        /// </summary>
        public static bool TestVariantType(string type, string value, IFormatProvider format)
        {
            // An unrecognised code maps to null, which Test lets through as valid.
            return TypeValidator.Test(VariantTypeConverter.VariantToType(type), value, format);
        }

        public static bool TestVariantArrayType(
            string type,
            string valueArray,
            IFormatProvider format,
            string[] delimiter,
            StringSplitOptions splitOptions)
        {
            // A missing value counts as valid only for a string code; any other code with a null
            // value fails.
            if (valueArray == null && type.Trim() == "VT_BSTR")
            {
                return true;
            }

            if (valueArray == null)
            {
                return false;
            }

            bool isValid = true;

            try
            {
                // Invalid splitOptions make Split throw, and the catch below turns that into
                // false.
                string[] values = valueArray.Split(
                        delimiter,
                        splitOptions);

                foreach (string value in values)
                {
                    // type must name the element code, for example "VT_I4" for "1,2,3". Once a
                    // piece fails, && skips testing the rest. With StringSplitOptions.None, "1,,2"
                    // yields an empty piece, and that piece fails an int check.
                    isValid = isValid
                        && TypeValidator.TestVariantType(type, value, format);
                }
            }
            catch (Exception)
            {
                // Any exception reports invalid instead of propagating, including the one raised
                // when a null type reaches VariantToType.
                isValid = false;
            }

            return isValid;
        }
    }
}
