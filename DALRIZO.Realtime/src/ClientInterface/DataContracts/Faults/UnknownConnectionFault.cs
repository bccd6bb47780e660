using System.ComponentModel;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Faults
{
    /// <summary>
    /// Thrown when a client with got a new client servicing id because the client was
    /// disconnected for inactivity.
    /// </summary>
    [DataContract(Name = "UnknownConnectionFault", Namespace = Constants.DefaultWcfNamespace)]
    [ImmutableObject(true)]
    public class UnknownConnectionFault : CollectorFault
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public UnknownConnectionFault() : base()
        { }

        /// <summary>
        /// Constructor that accepts a string to be put in the fault
        /// </summary>
        /// <param name="message">The message detailing the fault</param>
        public UnknownConnectionFault(string message) : base(message)
        { }
    }
}
