using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    /// <summary>
    /// Issues a command to the collector, which causes the collector to reset and restart
    /// the DALRIZO.Realtime.Instrument data collection process
    /// </summary>
    [DataContract(Namespace = Constants.DefaultWcfNamespace)]
    [Serializable]
    public class SystemResetControlMessage : ControlMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public SystemResetControlMessage()
        {
            // The command id decides how the collector handles this message. No arguments are
            // added to this command.
            CommandId = ECommandType.SystemReset;
            Description = "System Reset";
        }
    }
}
