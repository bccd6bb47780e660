using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Faults
{
    /// <summary>
    /// Describes the fault occurring when a subscription request is rejected.
    /// </summary>
    [System.ComponentModel.ImmutableObject(true)]
    [DataContract(Name = "SubscriptionRequestFault", Namespace = "http://www.dalrizo.no/CollectorService")]
    public class SubscriptionRequestFault : CollectorFault
    {
        /// <summary>
        /// Constructor with default values
        /// </summary>
        public SubscriptionRequestFault() { }

        /// <summary>
        /// Constructor with initial value for <paramref name="message"/>
        /// </summary>
        /// <param name="message">Message that describes the fault that occurred.</param>
        public SubscriptionRequestFault(string message) : base(message) { }
    }
}
