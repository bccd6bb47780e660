namespace DALRIZO.Realtime.ClientInterface.Utilities
{
  using System;
  using System.Globalization;

  /// <summary>
  /// Defines a class with methods used to validated value of Type int against a schema. 
  /// </summary>
  internal class Int32SchemaValidator : ISchemaValidator
  {
    /// <summary>
    /// Setting that determines if null is a valid value. 
    /// </summary>
    public bool AllowNull { get; set; }

    /// <summary>
    /// The minimum allowed value.
    /// </summary>
    public int MinValue { get; set; }

    /// <summary>
    /// The maximum allowed value.
    /// </summary>
    public int MaxValue { get; set; }

    /// <summary>
    /// Constructor.
    /// </summary>
    public Int32SchemaValidator()
    {
      AllowNull = false;
      MinValue = Int32.MinValue;
      MaxValue = Int32.MaxValue;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="allowNull">Setting that determines if null is a valid value.</param>
    /// <param name="minValue">The minimum allowed value.</param>
    /// <param name="maxValue">The maximum allowed value.</param>
    public Int32SchemaValidator(bool allowNull, int minValue, int maxValue)
    {
      AllowNull = allowNull;
      MinValue = minValue;
      MaxValue = maxValue;
    }

    /// <summary>
    /// Tests if an int value is valid according to defined schema.
    /// </summary>
    /// <param name="value">The value to be tested.</param>
    /// <returns>The result of the test.</returns>
    public ValidationResult Test(object value)
    {
      // A null value is routed to the string test, so AllowNull decides whether null passes.
      if (value == null || value is string)
      {
        return TestString((string)value);
      }

      try
      {
        // A boxed value of any type other than int, such as a long or short, fails this unbox cast
        // and is reported as an invalid integer.
        return TestInt32((int)value);
      }
      catch (Exception)
      {
        return new ValidationResult(false, "Invalid integer value.");
      }
    }

    private ValidationResult TestInt32(int value)
    {
      // Both bounds are inclusive; with the default constructor every int is accepted.
      bool isValid = value >= MinValue && value <= MaxValue;

      if (!isValid)
      {
        // Bounds are printed with the invariant culture, so messages look the same on every
        // machine.
        return new ValidationResult(false, "The value must be between " + MinValue.ToInvString() + " and " + MaxValue.ToInvString() + ".");
      }

      return new ValidationResult(true);
    }

    private ValidationResult TestString(string value)
    {
      // An empty string is treated like null, so AllowNull governs both.
      if (string.IsNullOrEmpty(value))
      {
        if (!AllowNull)
        {
          return new ValidationResult(false, "The value cannot be empty.");
        }

        return new ValidationResult(true);
      }

      int intValue;
      // Parsing is culture-invariant and allows a leading sign and surrounding white space; digits
      // beyond the int range make TryParse fail rather than overflow.
      bool isParsed = Int32.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue);
      if (!isParsed)
      {
        return new ValidationResult(false, "Invalid integer value.");
      }

      return TestInt32(intValue);
    }
  }
}
