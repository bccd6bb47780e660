using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTDataTransferSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
    /// <summary>
    /// GetSessionLookupTableDataTransferMessage data contract.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class GetSessionLookupTableDataTransferMessage : DataTransferCommandMessage
    {
        /// <summary>
        /// Initializes a new instance of the GetSessionLookupTableDataTransferMessage class.
        /// </summary>
        /// <param name="sessionId">The session identifier argument.</param>
        public GetSessionLookupTableDataTransferMessage(string sessionId)
        {
            // Arg1 carries the session id exactly as given, with no check for null or empty.
            Command = EDataTransferCommand.GetSessionLookupTable;
            Arg1 = sessionId;
            // 5 seconds gives 5000 ms, the device delay the service should allow for this command.
            ExpectedDeviceDelay = (int)TimeSpan.FromSeconds(5).TotalMilliseconds;
            // 51200 bytes is 50 KiB, the response size to expect for the lookup table.
            ExpectedResponseSize = 51200;
        }
    }
}
