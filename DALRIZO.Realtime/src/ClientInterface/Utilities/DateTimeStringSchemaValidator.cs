/*
 * Checks that a value is a non-empty string matching one exact date/time format. Test rejects null
 * and non-string values with a message, and TestString handles the string itself.
 */
#region

using System;
using System.Globalization;

#endregion

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    internal class DateTimeStringSchemaValidator : ISchemaValidator
    {
        public string Format { get; set; }

        public DateTimeStringSchemaValidator(string format)
        {
            Format = format;
        }

        public ValidationResult Test(object value)
        {
            if (value == null)
            {
                return new ValidationResult(false, "The value cannot be empty.");
            }
            if (value is string)
            {
                return TestString((string)value);
            }
            return new ValidationResult(false, "The value cannot be read.");
        }


        private ValidationResult TestString(string value)
        {
            // The value is already known to be non-null here, so this only catches "".
            if (String.IsNullOrEmpty(value))
            {
                return new ValidationResult(false, "The value cannot be empty.");
            }

            DateTime result;
            // Only parse success matters; the parsed DateTime is discarded. The invariant culture
            // keeps the result the same on every machine locale.
            if (DateTime.TryParseExact(value, Format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out result))
            {
                return new ValidationResult(true);
            }
            else
            {
                return new ValidationResult(false, "The value is not on the correct format.");
            }
        }
    }
}
