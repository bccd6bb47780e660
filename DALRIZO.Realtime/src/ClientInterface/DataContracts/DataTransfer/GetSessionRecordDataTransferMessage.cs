/*
 * Builds the data transfer command that asks the on-board device for one record of a session; the
 * base class turns these fields into the command it generates.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTDataTransferSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
    /// <summary>
    /// Message to transfer a session record from on-board device
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class GetSessionRecordDataTransferMessage : DataTransferCommandMessage
    {
        public GetSessionRecordDataTransferMessage(string sessionId, int recordNumber)
        {
            Command = EDataTransferCommand.GetSessionRecord;
            Arg1 = sessionId;
            // The argument slots are strings, so the record number travels as its decimal text.
            Arg2 = recordNumber.ToString();
        }
    }
}
