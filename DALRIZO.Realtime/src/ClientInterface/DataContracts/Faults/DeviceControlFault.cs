using System.ComponentModel;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Faults
{
    /// <summary>
    /// Thrown when the device rejects or fails a control message.
    /// </summary>
    [DataContract(Name = "DeviceControlFault", Namespace = Constants.DefaultWcfNamespace)]
    [ImmutableObject(true)]
    public class DeviceControlFault : CollectorFault
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DeviceControlFault() : base()
        { }

        /// <summary>
        /// Constructor that accepts a string to be put in the fault
        /// </summary>
        /// <param name="message">The message detailing the fault</param>
        public DeviceControlFault(string message) : base(message)
        { }
    }
}
