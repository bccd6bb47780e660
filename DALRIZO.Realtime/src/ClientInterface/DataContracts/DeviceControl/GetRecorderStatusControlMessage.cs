namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Control Message that fetches the status from a recorder.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.dalrizo.no/CollectorService")]
    public class GetRecorderStatusControlMessage : ControlMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetRecorderStatusControlMessage"/> class.
        /// </summary>
        public GetRecorderStatusControlMessage() : base()
        {
            // The command id selects what the device does. The description is only a readable
            // label for that command.
            CommandId = ECommandType.GetRecorderStatus;
            Description = "Get Recorder Status";
        }
    }
}
