using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.DataContracts;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    /// <summary>
    /// Retrieve the status on all collectors underlying the collector that receives this message.
    /// </summary>
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    [Serializable]
    public class GetGroupRecorderStatusControlMessage : ControlMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetGroupRecorderStatusControlMessage()
        {
            // The command id tells the receiving collector which operation to run; the description
            // is only a readable label.
            CommandId = ECommandType.GetGroupRecorderStatus;
            Description = "Get Group Recorder Status";
        }
    }
}
