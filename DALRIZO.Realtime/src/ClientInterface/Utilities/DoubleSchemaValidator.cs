using System;
using System.Globalization;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    /// <summary>
    /// Implements a double validator according to the given schema.
    /// </summary>
    internal class DoubleSchemaValidator : ISchemaValidator
    {
        /// <summary>
        /// Gets or sets a value indicating whether the null or empty string value is allowed.
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// Gets or sets the min value permitted.
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// Gets or sets the max value permitted.
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the DoubleSchemaValidator class.
        /// </summary>
        public DoubleSchemaValidator()
        {
            // Defaults to the full double range, so any finite number passes and only null or
            // empty input fails.
            AllowNull = false;
            MinValue = double.MinValue;
            MaxValue = double.MaxValue;
        }

        /// <summary>
        /// Initializes a new instance of the DoubleSchemaValidator class.
        /// </summary>
        public DoubleSchemaValidator(bool allowNull, double minValue, double maxValue)
        {
            AllowNull = allowNull;
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// Tests the given value using the current schema.
        /// </summary>
        /// <param name="value">The value to test.</param>
        /// <returns>The validation result.</returns>
        public ValidationResult Test(object value)
        {
            // A null value goes to the string path, so null and empty string follow the same
            // AllowNull rule.
            if (value == null || value is string)
            {
                return TestString((string)value);
            }
            // The unboxing cast needs a boxed double exactly, so a boxed int or decimal throws
            // here and is reported as an invalid decimal value.
            try
            {
                return TestDouble((double)value);
            }
            catch (Exception)
            {
                return new ValidationResult(false, "Invalid decimal value.");
            }
        }

        /// <summary>
        /// Test a double with the given limits.
        /// </summary>
        /// <param name="value">The value to test.</param>
        /// <returns>The validation result</returns>
        private ValidationResult TestDouble(double value)
        {
            // Both bounds are inclusive. NaN fails every comparison and is therefore always
            // rejected.
            bool valid = (value >= MinValue && value <= MaxValue);

            if (!valid)
            {
                // The limits are formatted with ToInvString, so the message looks the same under
                // every culture.
                return new ValidationResult(false, "The value must be between " + MinValue.ToInvString() + " and " + MaxValue.ToInvString() + ".");
            }

            return new ValidationResult(true);
        }

        /// <summary>
        /// Attempts to cast the given string into a double value and preforms a validation with the given limits.
        /// </summary>
        /// <param name="value">The value to test in string format.</param>
        /// <returns>The validation result.</returns>
        private ValidationResult TestString(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                if (!AllowNull)
                {
                    return new ValidationResult(false, "The value cannot be empty.");
                }
                return new ValidationResult(true);
            }

            double doubleVal;
            // Parsing is invariant, so "1.5" parses and "1,5" fails whatever the user's locale.
            // NumberStyles.Float permits an exponent and surrounding whitespace but no thousands
            // separators.
            bool convert = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleVal);
            if (!convert)
            {
                return new ValidationResult(false, "Invalid decimal value.");
            }

            return TestDouble(doubleVal);
        }
    }
}
