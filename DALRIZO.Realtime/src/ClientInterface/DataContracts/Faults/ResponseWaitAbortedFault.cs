using System.ComponentModel;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Faults
{
    /// <summary>
    /// Thrown to a client when a response wait was aborted. 
    /// This is a remnant of older behaviour in the library and is currently only for compatibility sake.
    /// To abort a request - cancel the operation context instead of calling <see cref="CollectorClient.AbortWaitForResponse"/>.
    /// </summary>
    [DataContract(Name = "ResponseWaitAbortedFault", Namespace = Constants.DefaultWcfNamespace)]
    [ImmutableObject(true)]
    public class ResponseWaitAbortedFault : CollectorFault
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ResponseWaitAbortedFault() : base()
        { }

        /// <summary>
        /// Constructor that accepts a string to be put in the fault
        /// </summary>
        /// <param name="message">The message detailing the fault</param>
        public ResponseWaitAbortedFault(string message) : base(message) { }
    }
}
