namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using DALRIZO.Realtime.RTDataTransferSchema;

    /// <summary>
    /// Data transfer message that retrieves information about all session present on collector
    /// device.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.dalrizo.no/CollectorService")]
    public class GetSessionsDataTransferMessage : DataTransferCommandMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetSessionsDataTransferMessage"/> class.
        /// </summary>
        public GetSessionsDataTransferMessage() : base()
        {
            // This command sets no arguments, so Arg1 to Arg3 keep whatever the base constructor
            // gives them.
            Command = EDataTransferCommand.GetDataSessions;
        }
    }
}
