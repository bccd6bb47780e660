namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using DALRIZO.Realtime.RTDataTransferSchema;

    /// <summary>
    /// Data transfer message for retrieving records with record number between firstRecordNumber and
    /// lastRecordNumber from session matching sessionId.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.dalrizo.no/CollectorService")]
    public class GetSessionRecordsDataTransferMessage : DataTransferCommandMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetSessionRecordsDataTransferMessage"/> class.
        /// </summary>
        public GetSessionRecordsDataTransferMessage(string sessionId, int firstRecordNumber, int lastRecordNumber) : base()
        {
            Command = EDataTransferCommand.GetSessionRecords;
            Arg1 = sessionId;
            // Both record numbers travel as text in Arg2 and Arg3. The bounds are passed exactly
            // as given.
            Arg2 = firstRecordNumber.ToString();
            Arg3 = lastRecordNumber.ToString();
        }
    }
}
