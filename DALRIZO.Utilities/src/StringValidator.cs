using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// String Validator object
    /// </summary>
    public class StringValidator : IDataValidator
    {
        #region [ Variables ]

        private readonly ValidationMessageCallback m_DoValidationMessage;

        #endregion [ Variables ]

        #region [ Properties ]

        /// <summary>
        /// Determines whether the value can be null.
        /// </summary>
        public bool AllowNull
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the min length of the string.
        /// </summary>
        /// <value>The min length of the string.</value>
        public int MinLength
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the max length of the string.
        /// </summary>
        /// <value>The max length of the string.</value>
        public int MaxLength
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [only ascii].
        /// </summary>
        /// <value><c>true</c> if [only ascii]; otherwise, <c>false</c>.</value>
        public bool OnlyAscii
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [XML safe].
        /// </summary>
        /// <value><c>true</c> if [XML safe]; otherwise, <c>false</c>.</value>
        public bool XmlSafe
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the illegal chars.
        /// </summary>
        /// <value>The illegal chars.</value>
        public List<char> IllegalChars
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use regex].
        /// </summary>
        /// <value><c>true</c> if [use regex]; otherwise, <c>false</c>.</value>
        public bool RegexCheck
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the regex pattern.
        /// </summary>
        /// <value>The regex pattern.</value>
        public string RegexPattern
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the regex options.
        /// </summary>
        /// <value>The regex options.</value>
        public RegexOptions RegexOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the regex error info.
        /// </summary>
        /// <value>The regex error info.</value>
        public string RegexErrorInfo
        {
            get;
            set;
        }


        #endregion [ Properties ]

        #region [ Constructor ]

        /// <summary>
        /// Each validator works in one of two modes. Rule mode checks length, ASCII and illegal
        /// characters. The regex constructors set regex mode. These defaults allow null, any length
        /// and any character.
        /// </summary>
        public StringValidator()
        {
            AllowNull = true;
            MinLength = 0;
            MaxLength = Int32.MaxValue;

            OnlyAscii = false;
            XmlSafe = false;
            IllegalChars = new List<char>();
            m_DoValidationMessage = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringValidator"/> class.
        /// </summary>
        /// <param name="allowNull">if set to <c>true</c> [allow null].</param>
        /// <param name="minLength">The min length.</param>
        /// <param name="maxLength">The max length.</param>
        /// <param name="onlyAscii">if set to <c>true</c> [only ascii].</param>
        /// <param name="xmlSafe">if set to <c>true</c> [XML safe].</param>
        /// <param name="illegalChars">The illegal chars.</param>
        public StringValidator(bool allowNull, int minLength, int maxLength, bool onlyAscii, bool xmlSafe, IEnumerable<char> illegalChars) : this(allowNull, minLength, maxLength, onlyAscii, xmlSafe, illegalChars, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringValidator"/> class.
        /// </summary>
        /// <param name="allowNull">if set to <c>true</c> [allow null].</param>
        /// <param name="minLength">The min length.</param>
        /// <param name="maxLength">The max length.</param>
        /// <param name="onlyAscii">if set to <c>true</c> [only ascii].</param>
        /// <param name="xmlSafe">if set to <c>true</c> [XML safe].</param>
        /// <param name="illegalChars">The illegal chars.</param>
        /// <param name="doValidationMessageCallback">The do validation message callback.</param>
        public StringValidator(bool allowNull, int minLength, int maxLength, bool onlyAscii, bool xmlSafe, IEnumerable<char> illegalChars, ValidationMessageCallback doValidationMessageCallback)
        {
            AllowNull = allowNull;
            MinLength = minLength;
            MaxLength = maxLength;

            OnlyAscii = onlyAscii;
            m_DoValidationMessage = doValidationMessageCallback;
            // The characters are copied, so later changes to the caller's sequence have no effect.
            // Duplicates are kept, and each present duplicate adds its own message.
            IllegalChars = illegalChars != null ? new List<char>(illegalChars) : new List<char>();

            XmlSafe = xmlSafe;
            // The five XML special characters are added only if absent, so none is reported twice.
            // Test reads only IllegalChars, so setting XmlSafe afterwards changes nothing.
            if (xmlSafe)
            {
                char[] charList = new char[] { '&', '<', '>', '\'', '"' };
                foreach (char c in charList)
                {
                    if (!IllegalChars.Contains(c))
                        IllegalChars.Add(c);
                }
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="StringValidator"/> class.
        /// </summary>
        /// <param name="allowNull">if set to <c>true</c> [allow null].</param>
        /// <param name="regexPattern">The regex pattern.</param>
        /// <param name="options">The options.</param>
        /// <param name="errorInfo">The error info.</param>
        public StringValidator(bool allowNull, string regexPattern, RegexOptions options, string errorInfo) : this(allowNull, regexPattern, options, errorInfo, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringValidator"/> class.
        /// </summary>
        /// <param name="allowNull">if set to <c>true</c> [allow null].</param>
        /// <param name="regexPattern">The regex pattern.</param>
        /// <param name="options">The options.</param>
        /// <param name="errorInfo">The error info.</param>
        /// <param name="doValidationMessageCallback">The do validation message callback.</param>
        public StringValidator(bool allowNull, string regexPattern, RegexOptions options, string errorInfo, ValidationMessageCallback doValidationMessageCallback)
        {
            // IllegalChars stays null and the lengths stay 0 in this mode. Test never reaches the
            // rule checks here, because RegexCheck sends it to RegexTest.
            AllowNull = allowNull;
            RegexCheck = true;

            RegexPattern = regexPattern;
            RegexOptions = options;
            RegexErrorInfo = errorInfo;

            m_DoValidationMessage = doValidationMessageCallback;
        }

        #endregion [ Constructor ]

        #region [ IDataValidator ]

        /// <summary>
        /// Test the specified object and return a DataValidationResult.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns></returns>
        public DataValidatorResult Test(object val, string fieldName)
        {
            string value;
            // A non-string value makes the cast throw, and the InvalidOperationException keeps it
            // as the inner exception. A null value casts without error and reaches the null check.
            try
            {
                value = (String)val;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Unable to cast value to type String.", e);
            }

            // Regex mode ignores MinLength, MaxLength, OnlyAscii and IllegalChars entirely.
            if (RegexCheck)
                return RegexTest(value, fieldName);

            DataValidatorResult validatorResult = new DataValidatorResult();

            bool passed = true;
            List<string> msgList = new List<string>();
            if (value == null)
            {
                if (!AllowNull)
                {
                    passed = false;
                    msgList.Add("The string cannot be null");
                }
            }
            else
            {
                // Both length checks always run. For example, "abc" with MinLength 5 adds "The
                // minimum length is 5 character(s)." If MinLength exceeds MaxLength, no non-null
                // string can pass.
                if (value.Length < MinLength)
                {
                    passed = false;
                    msgList.Add("The minimum length is " + MinLength + " character(s).");
                }

                if (value.Length > MaxLength)
                {
                    passed = false;
                    msgList.Add("The maximum length is " + MaxLength + " character(s).");
                }

                // When the ASCII check fails, illegal characters are not checked, so only the
                // ASCII message is reported.
                if (OnlyAscii && !IsAscii(value))
                {
                    passed = false;
                    msgList.Add("Only ASCII (English) characters are allowed.");
                }
                else if (IllegalChars != null)
                {
                    foreach (char c in IllegalChars)
                    {
                        // Each illegal character adds one message however often it appears. For
                        // example, "a<<b" with '<' illegal gives one message.
                        if (value.Contains(c.ToString()))
                        {
                            passed = false;
                            msgList.Add("The character '" + c + "' is not allowed.");
                        }
                    }
                }
            }

            validatorResult.Passed = passed;
            // ErrorList is assigned only when there are messages. Otherwise it keeps the result
            // object's own default.
            if (msgList.Count > 0)
                validatorResult.ErrorList = msgList;

            if (!passed)
            {
                // This runs only on failure. The stored callback is null unless a constructor
                // supplied one.
                validatorResult.DoValidationMessageCallback(fieldName, m_DoValidationMessage);
            }

            return validatorResult;
        }

        #endregion [ IDataValidator ]

        #region [ Static ]

        /// <summary>
        /// Characters 0 through 127 count as ASCII. An empty string returns true.
        /// </summary>
        public static bool IsAscii(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text", "Argument cannot be null.");

            return text.All(t => t <= 127);
        }

        /// <summary>
        /// Makes a string XML safe.
        /// </summary>
        /// <param name="text">The string to make safe for using it in XML.</param>
        /// <returns>XML safe text.</returns>
        public static string ConvertToXmlSafe(string text)
        {
            if (text != null)
            {
                // The ampersand must be replaced first. Otherwise the references added below would
                // be escaped again: "<" would become "&#38;#60;" instead of "&#60;".
                text = text.Replace("&", "&#38;");
                text = text.Replace("<", "&#60;");
                text = text.Replace(">", "&#62;");
                text = text.Replace("'", "&#39;");
                text = text.Replace("\"", "&#34;");
            }
            return text;
        }

        /// <summary>
        /// Changes a XML safe string into an unsafe string.
        /// </summary>
        /// <param name="text">The XML safe string to covert back.</param>
        /// <returns>XML unsafe text.</returns>
        public static string ConvertFromXmlSafe(string text)
        {
            if (text != null)
            {
                // Ampersand references are decoded after the others, so "&#38;#60;" yields "&#60;"
                // and "&#38;lt;" yields "&lt;", not "<". The named forms are accepted too, although
                // ConvertToXmlSafe emits only numeric ones.
                text = text.Replace("&#60;", "<");
                text = text.Replace("&#62;", ">");
                text = text.Replace("&#39;", "'");
                text = text.Replace("&#34;", "\"");
                text = text.Replace("&lt;", "<");
                text = text.Replace("&gt;", ">");
                text = text.Replace("&quot;", "\"");
                text = text.Replace("&amp;", "&");
                text = text.Replace("&#38;", "&");
            }
            return text;
        }


        #endregion [ Static ]

        #region Private Methods

        /// <summary>
        /// Regex.IsMatch succeeds on a match anywhere unless the pattern is anchored. For example,
        /// "[0-9]+" accepts "a1". A null RegexPattern throws ArgumentNullException for a non-null
        /// value.
        /// </summary>
        DataValidatorResult RegexTest(string value, string fieldName)
        {
            DataValidatorResult validatorResult = new DataValidatorResult();

            bool passed = true;
            List<string> msgList = new List<string>();
            if (value == null)
            {
                if (!AllowNull)
                {
                    passed = false;
                    msgList.Add("The string cannot be null");
                }
            }
            else if (!System.Text.RegularExpressions.Regex.IsMatch(value, RegexPattern, RegexOptions))
            {
                passed = false;
                if (!string.IsNullOrEmpty(RegexErrorInfo))
                    msgList.Add(RegexErrorInfo);
                else
                    msgList.Add("The string contains illegal characters and/or is on an illegal format.");
            }

            validatorResult.Passed = passed;
            if (msgList.Count > 0)
                validatorResult.ErrorList = msgList;

            if (!passed)
            {
                validatorResult.DoValidationMessageCallback(fieldName, m_DoValidationMessage);
            }

            return validatorResult;
        }

        #endregion  Private Methods

    }
}
