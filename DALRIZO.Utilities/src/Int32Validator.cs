using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// Validates a particular integer field to make certain it meets a certain set of criteria.
    /// Lets the programmer check the validity of any field.  May be deriveded to add application specific validation routines.
    /// </summary>
    public class Int32Validator : IDataValidator
    {
        #region Private Members
        /// <summary>
        /// Bounds are inclusive. Nothing checks MinValue &lt;= MaxValue; if Min exceeds Max, every
        /// non-null value fails.
        /// </summary>
        private bool m_AllowNull;
        private int m_MinValue;
        private int m_MaxValue;
        private readonly ValidationMessageCallback m_DoValidationMessage;
        #endregion

        #region Public Properties
        /// <summary>
        /// If true, the validator considers it acceptable for the value to be null.  
        /// Furthermore a null value does not need to pass minimum/maximum requirements
        /// </summary>
        public bool AllowNull
        {
            get { return m_AllowNull;}
            set { m_AllowNull = value; }
        }

        /// <summary>
        /// The minimum value for the int
        /// </summary>
        public int MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }

        /// <summary>
        /// The maximum value for the int
        /// </summary>
        public int MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Basic constructor for the Validator. Allows all ints.
        /// </summary>
        public Int32Validator()
        {
            m_AllowNull = true;
            m_MinValue = Int32.MinValue;
            m_MaxValue = Int32.MaxValue;


            // With no callback, failures are reported only through the returned result.
            m_DoValidationMessage = null;
        }

        /// <summary>
        /// More advanced constructor for the Validator.
        /// </summary>
        /// <param name="allowNull">Whether or not to allow a null value to pass validation</param>
        /// <param name="minValue">The minimum value to allow</param>
        /// <param name="maxValue">The maximum value to allow</param>
        public Int32Validator(bool allowNull, int minValue, int maxValue)
            : this(allowNull, minValue, maxValue, null)
        {}

        /// <summary>
        /// More advanced constructor for the Validator.
        /// </summary>
        /// <param name="allowNull">Whether or not to allow a null value to pass validation</param>
        /// <param name="minValue">The minimum value to allow</param>
        /// <param name="maxValue">The maximum value to allow</param>
        /// <param name="doValidationMessageCallback">The GUI callback method to call to display a validation message</param>
        public Int32Validator(bool allowNull, int minValue, int maxValue, ValidationMessageCallback doValidationMessageCallback)
        {
            m_AllowNull = allowNull;
            m_MinValue = minValue;
            m_MaxValue = maxValue;

            m_DoValidationMessage = doValidationMessageCallback;
        }

        /// <summary>
        /// Tests that the value is valid for this int validator type
        /// </summary>
        /// <param name="value">The value to test</param>
        /// <param name="fieldName">The name of the field that is being tested &nbsp;<i>(This parameter is required for the auto generated error messages)</i></param>
        /// <returns>The detailed validation result</returns>        
        public DataValidatorResult Test(object value, string fieldName)
        {
            // Null and strings go to parsing. Any other type must unbox exactly as int: a boxed
            // long, short or double throws and is wrapped below.
            if (value == null || value is string)
                return TestString((string)value, fieldName);

            // The catch also wraps anything thrown inside TestInt32, including exceptions from the
            // message callback.
            try
            {
                return TestInt32((int)value, fieldName);
            }
            catch (Exception exc)
            {
                throw new InvalidOperationException("Unable to cast value to type Int32.", exc);
            }
        }

        /// <summary>
        /// Obsolete with error true makes any call a compile error, so these bodies are never
        /// reached from compiled code.
        /// </summary>
        [Obsolete("Use Test(Object value, string fieldName) instead.", true)]
        public DataValidatorResult Test(object value, string fieldName, bool showErrorMessage)
        {
            return null;
        }

        [Obsolete("Use Test(Object value, string fieldName) instead.", true)]
        public DataValidatorResult Test(object value, string fieldName, bool showErrorMessage, bool useDotNetBarMessageBox)
        {
            return null;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Tests that the value is valid for this int validator type
        /// </summary>
        /// <param name="value">The value to test</param>
        /// <param name="fieldName">The name of the field that is being tested &nbsp;<i>(This parameter is required for the auto generated error messages)</i></param>
        /// <returns>The detailed validation result</returns>        
        private DataValidatorResult TestInt32(int value, string fieldName)
        {
            DataValidatorResult retVal = new DataValidatorResult();

            bool testPassed = true;
            List<string> errorList = new List<string>();

            // Both bounds are checked independently, so with Min above Max a value can collect
            // both messages.
            if (value < m_MinValue)
            {
                testPassed = false;
                errorList.Add("The minimum value is " + m_MinValue + ".");
            }

            if (value > m_MaxValue)
            {
                testPassed = false;
                errorList.Add("The maximum value is " + m_MaxValue + ".");
            }

            retVal.Passed = testPassed;

            // A passing result keeps ErrorList null rather than an empty list.
            if (errorList.Count > 0)
                retVal.ErrorList = errorList;

            // The callback runs only on failure, before the result is returned.
            if (!testPassed)
                retVal.DoValidationMessageCallback(fieldName, m_DoValidationMessage);

            return retVal;
        }

        /// <summary>
        /// Tests that the value is valid for this int validator type
        /// </summary>
        /// <param name="value">The value to test</param>
        /// <param name="fieldName">The name of the field that is being tested &nbsp;<i>(This parameter is required for the auto generated error messages)</i></param>
        /// <returns>The detailed validation result</returns>        
        private DataValidatorResult TestString(string value, string fieldName)
        {
            DataValidatorResult retVal = new DataValidatorResult();

            bool testPassed = true;
            List<string> errorList = new List<string>();

            int parsedValue = 0;

            // An empty string is treated as null, so AllowNull also governs "". Whitespace is not
            // empty and goes on to parsing, where it fails.
            value = string.IsNullOrEmpty(value) ? null : value;

            if (value == null)
            {
                if (!m_AllowNull)
                {
                    retVal.Passed = false;

                    errorList.Add("The value cannot be null");
                    retVal.ErrorList = errorList;

                    retVal.DoValidationMessageCallback(fieldName, m_DoValidationMessage);
                }
                else
                    retVal.Passed = true;
            }
            else
            {
                try
                {
                    // Invariant culture with NumberStyles.Integer accepts surrounding whitespace
                    // and a leading sign, but not "1,000" or "2.0". Out-of-range text such as
                    // "3000000000" overflows and is reported as uninterpretable, not as over the
                    // maximum.
                    parsedValue = int.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    testPassed = false;

                    errorList.Add("Unable to interpret the value as an integer.");
                }


                if (!testPassed)
                {
                    retVal.Passed = false;

                    retVal.ErrorList = errorList;
                    retVal.DoValidationMessageCallback(fieldName, m_DoValidationMessage);
                }
                else
                    retVal = TestInt32(parsedValue, fieldName);
            }

            return retVal;
        }
        #endregion
    }
}
