/*
 * Checks whether a value is an acceptable string under one of two rule sets, chosen by the
 * constructor used. One set limits length, restricts text to ASCII and forbids listed characters;
 * the other matches a regular expression. In both modes a null is handled first, by AllowNull.
 * Test returns a ValidationResult holding success, or the message of the first rule that fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    internal class StringSchemaValidator : ISchemaValidator
    {
        public bool AllowNull { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public bool OnlyAscii { get; set; }
        public List<char> IllegalChars { get; private set; }

        public bool RegexCheck { get; set; }
        public string RegexPattern { get; set; }
        public RegexOptions RegexOptions { get; set; }
        public string RegexErrorInfo { get; set; }

        public StringSchemaValidator(bool allowNull, int minLength, int maxLength, bool onlyAscii, IEnumerable<char> illegalChars)
        {
            AllowNull = allowNull;
            MinLength = minLength;
            MaxLength = maxLength;
            OnlyAscii = onlyAscii;
            // A null illegalChars becomes an empty list, so Test can loop over it without a null
            // check.
            IllegalChars = illegalChars != null ? new List<char>(illegalChars) : new List<char>();
        }

        /// <summary>
        /// In regex mode the length limits stay 0, OnlyAscii stays false and IllegalChars stays
        /// null; Test returns from RegexTest before using any of them.
        /// </summary>
        public StringSchemaValidator(bool allowNull, string regexPattern, RegexOptions options, string errorInfo)
        {
            AllowNull = allowNull;
            RegexCheck = true;
            RegexPattern = regexPattern;
            RegexOptions = options;
            RegexErrorInfo = errorInfo;
        }

        public ValidationResult Test(object val)
        {
            string valueAsString;
            try
            {
                // Casting a non-string object throws InvalidCastException, which is caught below;
                // a null object casts to a null string.
                valueAsString = (string)val;
            }
            catch (System.Exception)
            {
                return new ValidationResult(false, "Unable to interpret the value as a string.");
            }

            if (valueAsString == null)
            {
                if (!AllowNull)
                {
                    return new ValidationResult(false, "The value cannot be null.");
                }
                return new ValidationResult(true);
            }

            // Regex mode skips the length, ASCII and illegal-character checks.
            if (RegexCheck)
            {
                return RegexTest(valueAsString);
            }

            // Both bounds are inclusive: with MinLength 2 and MaxLength 5, "ab" and "abcde" pass
            // and "a" fails.
            if ((valueAsString.Length < MinLength) || (valueAsString.Length > MaxLength))
            {
                return new ValidationResult(false, "The length must be between " + MinLength.ToInvString() + " and " + MaxLength.ToInvString() + " characters.");
            }

            if (OnlyAscii)
            {
                if (!IsAscii(valueAsString))
                {
                    return new ValidationResult(false, "Only ASCII (English) characters are allowed.");
                }
            }

            // Characters are checked in list order, and only the first one found is reported.
            foreach (char illChr in IllegalChars)
            {
                if (valueAsString.Contains(illChr.ToString()))
                {
                    return new ValidationResult(false, "The character '" + illChr + "' is not allowed.");
                }
            }

            return new ValidationResult(true);
        }

        private ValidationResult RegexTest(string value)
        {
            // IsMatch succeeds if the pattern matches anywhere in the value unless the pattern is
            // anchored; for example, the pattern \d+ matches "ab1".
            if (!Regex.IsMatch(value, RegexPattern, RegexOptions))
            {
                // An empty or null RegexErrorInfo falls back to a generic message.
                if (string.IsNullOrEmpty(RegexErrorInfo))
                {
                    return new ValidationResult(false, "The string is on an illegal format.");
                }
                else
                {
                    return new ValidationResult(false, RegexErrorInfo);
                }
            }
            return new ValidationResult(true);
        }

        private static bool IsAscii(string text)
        {
            // Every UTF-16 code unit must be 127 or lower; for example, 'é' (233) fails.
            return (text == null) || text.All(t => t <= 127);
        }
    }
}
