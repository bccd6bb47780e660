using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    /// <summary>
    /// ErrorMessage data contract.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ErrorMessage", Namespace = "http://www.dalrizo.no/CollectorService")]
    public sealed class ErrorMessage : Message
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Gets the exception summary.
        /// </summary>
        [DataMember]
        public string ExceptionSummary { get; private set; }

        /// <summary>
        /// Gets the error data.
        /// </summary>
        [DataMember]
        public string ErrorData { get; private set; }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        [DataMember]
        public EMessageErrorCode ErrorCode { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ErrorMessage class.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="description">The description.</param>
        /// <param name="errorData">The error data.</param>
        /// <param name="exceptionSummary">The exception summary.</param>
        internal ErrorMessage(EMessageErrorCode errorCode, string description, string errorData, string exceptionSummary)
        {
            // Every field is kept as given, so null strings pass straight through to the
            // serialized contract.
            Description = description;
            ErrorCode = errorCode;
            ErrorData = errorData;
            ExceptionSummary = exceptionSummary;
        }

        /// <summary>
        /// Return a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Returns only Description, so ErrorCode and ErrorData never show up in the string
            // form, and the result is null when Description is null.
            return Description;
        }
    }
}
