using System;
using System.Collections.Generic;
using System.Linq;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// Setters are internal, so only this assembly fills in a result.
    /// </summary>
    public class DataValidatorResult
    {
        #region Public Properties
        /// <summary>
        /// True if the validation test passed
        /// </summary>
        public bool Passed { get; internal set; }

        /// <summary>
        /// A list of validation error messages
        /// </summary>
        public List<string> ErrorList { get; internal set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns a well formated multi-row validation error message using the ErrorList
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns>A formated version of the ErrorList</returns>
            public string CreateErrorMessage(string fieldName)
            {
                // A null fieldName concatenates as an empty name.
                string defMessage = "The field '" + fieldName + "' has the following error(s):" + Environment.NewLine + Environment.NewLine;

                // Valid only after a failure: on a passing result ErrorList is null, and Aggregate
                // throws ArgumentNullException.
                return ErrorList.Aggregate(defMessage, (current, s) => current + (" - " + s + Environment.NewLine));
            }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Calls the GUI callback, if provided, to notify the user of the validation failure
        /// </summary>
        internal void DoValidationMessageCallback(string fieldName, ValidationMessageCallback doValidationMessageCallback)
            {
                // Without a callback, no message text is built at all.
                if (doValidationMessageCallback != null)
                    doValidationMessageCallback(CreateErrorMessage(fieldName));
            }
        #endregion
    }
}
