using System;
using System.Globalization;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    /// <summary>
    /// Provides methods for validating an object against a type.
    /// </summary>
    internal static class TypeValidator
    {
        /// <summary>
        /// Tests the given string value with the given type.
        /// </summary>
        /// <param name="type">The type to validate against.</param>
        /// <param name="value">The value to test.</param>
        /// <param name="format">The number foramt to use while validating.</param>
        /// <returns>True if the given value is of the given type.</returns>
        public static bool Test(Type type, string value, IFormatProvider format)
        {
            // A type not listed below is not checked and always counts as valid.
            bool valid = true;

            if (type == typeof(Boolean))
            {
                bool tmp;
                // Boolean accepts only "True" or "False", in any case and with surrounding
                // whitespace; "1" and "0" fail.
                valid = Boolean.TryParse(value, out tmp);
            }
            else if (type == typeof(Byte))
            {
                byte tmp;
                // NumberStyles.Integer allows a sign and surrounding whitespace, but no decimal
                // point or thousands separators. Out-of-range values such as "256" fail.
                valid = Byte.TryParse(value, NumberStyles.Integer, format, out tmp);
            }
            else if (type == typeof(SByte))
            {
                sbyte tmp;
                valid = SByte.TryParse(value, NumberStyles.Integer, format, out tmp);
            }
            else if (type == typeof(UInt16))
            {
                ushort tmp;
                valid = UInt16.TryParse(value, NumberStyles.Integer, format, out tmp);
            }
            else if (type == typeof(Int16))
            {
                short tmp;
                valid = Int16.TryParse(value, NumberStyles.Integer, format, out tmp);
            }
            else if (type == typeof(UInt32))
            {
                uint tmp;
                valid = UInt32.TryParse(value, NumberStyles.Integer, format, out tmp);
            }
            else if (type == typeof(Int32))
            {
                int tmp;
                valid = Int32.TryParse(value, NumberStyles.Integer, format, out tmp);
            }
            else if (type == typeof(Single))
            {
                float tmp;
                // Float permits an exponent but no thousands separators. Overflow behaviour
                // follows the framework version.
                valid = Single.TryParse(value, NumberStyles.Float, format, out tmp);
            }
            else if (type == typeof(Double))
            {
                double tmp;
                valid = Double.TryParse(value, NumberStyles.Float, format, out tmp);
            }
            else if (type == typeof(DateTime))
            {
                DateTime tmp;
                // Date order and separators depend on the format provider passed in, so the same
                // string can pass under one culture and fail under another.
                valid = DateTime.TryParse(value, format, DateTimeStyles.None, out tmp);
            }

            return valid;
        }

        /// <summary>
        /// Tests the given string value with the given type.
        /// </summary>
        /// <param name="type">The type to validate against.</param>
        /// <param name="value">The value to test.</param>
        /// <param name="format">The number foramt to use while validating.</param>
        /// <returns>True if the given value is of the given type.</returns>
        public static bool TestVariantType(string type, string value, IFormatProvider format)
        {
            // Assumes VariantToType maps the variant name; an unmapped name makes Test return
            // true.
            return Test(VariantTypeConverter.VariantToType(type), value, format);
        }

        /// <summary>
        /// Tests the given string value with the given type.
        /// </summary>
        /// <param name="type">The type to validate against.</param>
        /// <param name="valueArray">The array value to test.</param>
        /// <param name="format">The number foramt to use while validating.</param>
        /// <param name="delimiter">The char element delemiter.</param>
        /// <param name="splitOptions">The element split options.</param>
        /// <returns>True if the given value is of the given type.</returns>
        public static bool TestVariantArrayType(string type, string valueArray, IFormatProvider format, string[] delimiter, StringSplitOptions splitOptions)
        {
            // Trim is called on type, so a null type throws NullReferenceException, which is
            // outside the try below.
            if (valueArray == null && type.Trim() == "VT_BSTR")
            {
                return true; //Since null and empty string are the same for xml serialization.
            }
            if (valueArray == null)
            {
                return false;
            }

            bool valid = true;
            try
            {
                // With RemoveEmptyEntries, an empty string gives no items, and the result is valid
                // for any type.
                string[] arrayItems = valueArray.Split(delimiter, splitOptions);
                foreach (string s in arrayItems)
                {
                    // The &= keeps checking every item after the first failure; the result is true
                    // only if all items pass.
                    valid &= TestVariantType(type, s, format);
                }
            }
            catch (Exception)
            {
                valid = false;
            }
            return valid;
        }
    }
}
