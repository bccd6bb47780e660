/*
 * Fault data contract carrying one message string, serialized by the data contract serializer
 * under a fixed contract name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Faults
{
    [ImmutableObject(true)]
    [DataContract(Name = "CollectorFault", Namespace = "http://www.dalrizo.no/CollectorService")]
    public class CollectorFault : EntityBase
    {
        /// <summary>
        /// The data contract serializer can still fill this private setter when deserializing.
        /// </summary>
        [DataMember]
        public string Message { get; private set; }

        /// <summary>
        /// Leaves Message null.
        /// </summary>
        public CollectorFault()
        {
        }

        public CollectorFault(string message)
        {
            this.Message = message;
        }
    }
}
