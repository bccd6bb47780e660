/*
 * Sprintf walks the format once. It copies plain characters, turns "%%" into "%", and for any
 * other "%" parses flags, width, precision and length modifiers, then hands the next argument to
 * FormatOne. FormatOne builds a sign, a prefix and a body for the conversion and then pads them to
 * the width. Integer conversions get their value from GetInteger; floating conversions use
 * FixedString and ExponentString, with TrimFractionZeros for %g. Arguments are used strictly left
 * to right, one per conversion, and any extra ones are ignored.
 */
using System;
using System.Globalization;
using System.Text;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// C printf-style formatting: %[flags][width][.precision][length]conversion with the flags
    /// - + space # 0 and the conversions d i u x X o e E f g G s c (and %% for a percent sign).
    /// Length modifiers (h l L ...) are accepted and ignored. A bad format, a missing argument or
    /// an argument that does not fit its conversion throws FormatException.
    /// </summary>
    public static class FormatTools
    {
        private const string Flags = "-+ #0";
        private const string LengthModifiers = "hlLqjzt";

        public static string Sprintf(string format, IFormatProvider formatProvider, params object[] args)
        {
            if (format == null)
                throw new ArgumentNullException("format");
            // A null params array, as from Sprintf("%s", p, null), is treated as one null
            // argument, so "%s" prints "(null)" instead of failing the count check.
            if (args == null)
                args = new object[] { null };

            // The decimal separator in floating output comes from this NumberFormatInfo; a null
            // provider gives the current culture's.
            var numberFormat = NumberFormatInfo.GetInstance(formatProvider);
            var result = new StringBuilder();
            int argIndex = 0;
            int i = 0;
            while (i < format.Length)
            {
                char ch = format[i++];
                if (ch != '%')
                {
                    result.Append(ch);
                    continue;
                }
                if (i < format.Length && format[i] == '%')
                {
                    result.Append('%');
                    i++;
                    continue;
                }

                string flags = "";
                // Flags may repeat and come in any order, so "%0-5d" and "%-05d" are the same.
                while (i < format.Length && Flags.IndexOf(format[i]) >= 0)
                    flags += format[i++];
                // Width is -1 when absent, which makes the padding in FormatOne negative, so no
                // padding is added.
                int width = ReadNumber(format, ref i);
                int precision = -1;
                if (i < format.Length && format[i] == '.')
                {
                    i++;
                    // A dot with no digits, as in "%.d", means precision 0, because ReadNumber
                    // returns -1 and Math.Max raises it.
                    precision = Math.Max(0, ReadNumber(format, ref i));
                }
                // Length modifiers are skipped, so "%ld" formats exactly like "%d".
                while (i < format.Length && LengthModifiers.IndexOf(format[i]) >= 0)
                    i++;
                // A format ending inside a specification, such as "abc%5", has no conversion
                // character left.
                if (i >= format.Length)
                    throw new FormatException("Incomplete format specification at the end of '" + format + "'.");
                char conversion = format[i++];
                if ("diuxXoeEfgGsc".IndexOf(conversion) < 0)
                    throw new FormatException("Unknown conversion '%" + conversion + "' in '" + format + "'.");
                if (argIndex >= args.Length)
                    throw new FormatException("Too few arguments for '" + format + "'.");

                try
                {
                    result.Append(FormatOne(conversion, flags, width, precision, args[argIndex++], formatProvider, numberFormat));
                }
                catch (InvalidCastException ex)
                {
                    // argIndex was already incremented when the argument was read, so it is the
                    // argument's 1-based position here.
                    throw new FormatException("Argument " + argIndex + " does not fit '%" + conversion + "'.", ex);
                }
                catch (OverflowException ex)
                {
                    throw new FormatException("Argument " + argIndex + " does not fit '%" + conversion + "'.", ex);
                }
            }
            return result.ToString();
        }

        private static int ReadNumber(string format, ref int i)
        {
            int start = i;
            while (i < format.Length && char.IsDigit(format[i]))
                i++;
            // The result is -1 when no digit follows, and i is left after the last digit read.
            return i > start ? int.Parse(format.Substring(start, i - start), CultureInfo.InvariantCulture) : -1;
        }

        private static string FormatOne(char conversion, string flags, int width, int precision, object arg, IFormatProvider formatProvider, NumberFormatInfo numberFormat)
        {
            bool alternate = flags.IndexOf('#') >= 0;
            // The '-' flag cancels '0', and '+' wins over space, as in C.
            bool zeroPad = flags.IndexOf('0') >= 0 && flags.IndexOf('-') < 0;
            string positiveSign = flags.IndexOf('+') >= 0 ? "+" : flags.IndexOf(' ') >= 0 ? " " : "";
            string sign = "";
            string prefix = "";
            string body;

            switch (conversion)
            {
                case 'd':
                case 'i':
                {
                    ulong magnitude;
                    bool negative = GetInteger(arg, formatProvider, out magnitude);
                    // Precision is a minimum digit count: "%.3d" of 7 gives "007".
                    body = IntegerDigits(magnitude.ToString(CultureInfo.InvariantCulture), precision);
                    sign = negative ? "-" : positiveSign;
                    // When a precision is given, the '0' flag is ignored, so "%05.3d" of 7 gives "
                    // 007".
                    zeroPad &= precision < 0;
                    break;
                }
                case 'u':
                case 'x':
                case 'X':
                case 'o':
                {
                    ulong magnitude;
                    bool negative = GetInteger(arg, formatProvider, out magnitude);
                    // A negative value shows its two's complement, 32 bits wide unless it is a long.
                    ulong bits = !negative ? magnitude : (magnitude <= 0x80000000UL && !(arg is long)) ? (ulong)(uint)(-(long)magnitude) : unchecked(0UL - magnitude);
                    // "%o" of 8 gives "10". Convert.ToString of a long in base 8 writes a negative
                    // long as its two's complement, so bits of 2^63 or more still come out as
                    // their unsigned octal digits.
                    body = conversion == 'u' ? bits.ToString(CultureInfo.InvariantCulture)
                        : conversion == 'o' ? Convert.ToString(unchecked((long)bits), 8)
                        : bits.ToString(conversion == 'x' ? "x" : "X", CultureInfo.InvariantCulture);
                    body = IntegerDigits(body, precision);
                    // "%#o" makes sure of a leading zero; an empty body, from "%#.0o" of 0,
                    // becomes "0".
                    if (alternate && conversion == 'o' && !body.StartsWith("0"))
                        body = "0" + body;
                    // The 0x prefix is added only for a nonzero value: "%#x" of 255 gives "0xff",
                    // but of 0 gives "0".
                    if (alternate && (conversion == 'x' || conversion == 'X') && bits != 0)
                        prefix = conversion == 'x' ? "0x" : "0X";
                    zeroPad &= precision < 0;
                    break;
                }
                case 's':
                    // Precision truncates strings: "%.3s" of "abcdef" gives "abc".
                    body = arg == null ? "(null)" : Convert.ToString(arg, formatProvider);
                    if (precision >= 0 && precision < body.Length)
                        body = body.Substring(0, precision);
                    zeroPad = false;
                    break;
                case 'c':
                    // A char is used as it is, a string must convert to a single character, and
                    // any other value is taken as a character code, so 65 gives "A".
                    body = (arg is char ? (char)arg : arg is string ? Convert.ToChar(arg) : (char)Convert.ToInt32(arg, formatProvider)).ToString();
                    zeroPad = false;
                    break;
                default:
                {
                    double value = Convert.ToDouble(arg, formatProvider);
                    bool upper = char.IsUpper(conversion);
                    // The sign bit test catches negative zero, so "%f" of -0.0 gives "-0.000000".
                    sign = value < 0 || (value == 0 && BitConverter.DoubleToInt64Bits(value) < 0) ? "-" : positiveSign;
                    value = Math.Abs(value);
                    if (double.IsNaN(value) || double.IsInfinity(value))
                    {
                        body = double.IsNaN(value) ? "nan" : "inf";
                        body = upper ? body.ToUpperInvariant() : body;
                        zeroPad = false;
                        break;
                    }
                    // A missing precision means six digits, as in C.
                    int digits = precision < 0 ? 6 : precision;
                    if (conversion == 'f')
                    {
                        body = FixedString(value, digits, alternate, numberFormat);
                    }
                    else if (conversion == 'e' || conversion == 'E')
                    {
                        body = ExponentString(value, digits, alternate, upper, numberFormat);
                    }
                    else
                    {
                        if (digits == 0)
                            digits = 1;
                        // The exponent is read from the value already rounded to "digits"
                        // significant digits. With digits 3, 12345 formats as "1.23E+004", and
                        // Substring(5) leaves "+004", which gives 4. With digits 3, 99999 rounds
                        // to "1.00E+005", which gives 5.
                        int exponent = value == 0 ? 0 : int.Parse(value.ToString("E" + (digits - 1), CultureInfo.InvariantCulture).Substring(digits + (digits > 1 ? 2 : 1)), CultureInfo.InvariantCulture);
                        // The fixed form is used when -4 <= exponent < digits. For 0.0001234 the
                        // exponent is -4, so FixedString gets 6-1+4 = 9 decimals, "0.000123400",
                        // which is trimmed to "0.0001234". For 99999, exponent 5 >= 3, so the
                        // result is "1.00e+05", trimmed to "1e+05".
                        body = exponent < digits && exponent >= -4
                            ? FixedString(value, digits - 1 - exponent, alternate, numberFormat)
                            : ExponentString(value, digits - 1, alternate, upper, numberFormat);
                        if (!alternate)
                            body = TrimFractionZeros(body, numberFormat.NumberDecimalSeparator);
                    }
                    break;
                }
            }

            string lead = sign + prefix;
            // The sign and prefix go outside zero padding but inside space padding: "%08.2f" of
            // -3.14159 gives lead "-", body "3.14" and padding 3, so the result is "-0003.14".
            int padding = width - lead.Length - body.Length;
            if (padding <= 0)
                return lead + body;
            if (flags.IndexOf('-') >= 0)
                return lead + body + new string(' ', padding);
            if (zeroPad)
                return lead + new string('0', padding) + body;
            return new string(' ', padding) + lead + body;
        }

        /// <summary>
        /// Returns true for a negative value; magnitude gets the absolute value. Floating point
        /// values are truncated toward zero, as a C cast does.
        /// </summary>
        private static bool GetInteger(object arg, IFormatProvider formatProvider, out ulong magnitude)
        {
            if (arg is ulong)
            {
                magnitude = (ulong)arg;
                return false;
            }
            // Floating values are cast in a checked context, and decimal.ToInt64 throws
            // OverflowException for values outside long, so out-of-range values surface in Sprintf
            // as FormatException.
            long value = arg is double || arg is float ? checked((long)Math.Truncate(Convert.ToDouble(arg, formatProvider)))
                : arg is decimal ? decimal.ToInt64(decimal.Truncate((decimal)arg))
                : Convert.ToInt64(arg, formatProvider);
            // Subtracting in unsigned arithmetic gives long.MinValue its true magnitude, 2^63,
            // which negating the long could not.
            magnitude = value < 0 ? unchecked(0UL - (ulong)value) : (ulong)value;
            return value < 0;
        }

        private static string IntegerDigits(string digits, int precision)
        {
            // Zero at precision 0 prints no digits: "%.0d" of 0 gives "".
            if (precision == 0 && digits == "0")
                return "";
            return precision > digits.Length ? digits.PadLeft(precision, '0') : digits;
        }

        private static string FixedString(double value, int precision, bool alternate, NumberFormatInfo numberFormat)
        {
            string text = value.ToString("F" + precision, numberFormat);
            // The '#' flag keeps the decimal point at precision 0: "%#.0f" of 3 gives "3.".
            return alternate && precision == 0 ? text + numberFormat.NumberDecimalSeparator : text;
        }

        private static string ExponentString(double value, int precision, bool alternate, bool upper, NumberFormatInfo numberFormat)
        {
            string mantissa = precision > 0 ? "0." + new string('0', precision) : "0";
            // A custom pattern always gives at least two exponent digits, as C does: 12345 at
            // precision 2 gives "1.23e+04".
            string text = value.ToString(mantissa + (upper ? "E+00" : "e+00"), numberFormat);
            // The separator is inserted at index 1, because the value is already non-negative and
            // the mantissa has one digit, so "1e+04" becomes "1.e+04".
            return alternate && precision == 0 ? text.Insert(1, numberFormat.NumberDecimalSeparator) : text;
        }

        private static string TrimFractionZeros(string text, string decimalSeparator)
        {
            int point = text.IndexOf(decimalSeparator, StringComparison.Ordinal);
            // Without a separator there is nothing to trim, and this stops "100" from losing its
            // zeros.
            if (point < 0)
                return text;
            int exponent = text.IndexOfAny(new[] { 'e', 'E' });
            // Only the mantissa is trimmed, so the zeros of an exponent such as "e+00" survive.
            string mantissa = exponent < 0 ? text : text.Substring(0, exponent);
            mantissa = mantissa.TrimEnd('0');
            if (mantissa.EndsWith(decimalSeparator, StringComparison.Ordinal))
                mantissa = mantissa.Substring(0, mantissa.Length - decimalSeparator.Length);
            return exponent < 0 ? mantissa : mantissa + text.Substring(exponent);
        }
    }
}
