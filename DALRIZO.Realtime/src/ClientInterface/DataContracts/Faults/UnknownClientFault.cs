using System.ComponentModel;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Faults
{
    /// <summary>
    /// UnknownClientFault data contract.
    /// </summary>
    [ImmutableObject(true)]
    [DataContract(Name = "UnknownClientFault", Namespace = "http://www.dalrizo.no/CollectorService")]
    public class UnknownClientFault : CollectorFault
    {
        /// <summary>
        /// Initializes a new instance of the UnknownClientFault class.
        /// </summary>
        public UnknownClientFault()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UnknownClientFault class.
        /// </summary>
        /// <param name="message">A message about the fault.</param>
        public UnknownClientFault(string message)
            : base(message)
        {
        }
    }
}
