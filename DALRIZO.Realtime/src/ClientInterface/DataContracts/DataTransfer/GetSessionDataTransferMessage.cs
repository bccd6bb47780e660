namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using DALRIZO.Realtime.RTDataTransferSchema;

    /// <summary>
    /// Data transfer message that retrieves information about session matching sessionId
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.dalrizo.no/CollectorService")]
    public class GetSessionDataTransferMessage : DataTransferCommandMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetSessionDataTransferMessage"/> class.
        /// </summary>
        public GetSessionDataTransferMessage(string sessionId) : base()
        {
            // The session id travels as the first argument; no other argument is set for this
            // command.
            Command = EDataTransferCommand.GetDataSession;
            Arg1 = sessionId;
        }
    }
}
