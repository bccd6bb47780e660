using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTDataTransferSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
  /// <summary>
  /// Represents a datatransfer command message.
  /// </summary>
  [Serializable]
  [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
  public class GetSessionXmlDefinitionDataTransferMessage : DataTransferCommandMessage
  {
    public GetSessionXmlDefinitionDataTransferMessage(string sessionId)
    {
      Command = EDataTransferCommand.GetSessionXmlDefinition;
      Arg1 = sessionId;
      // Sent as milliseconds: 5 seconds gives 5000.
      ExpectedDeviceDelay = (int)TimeSpan.FromSeconds(5).TotalMilliseconds; // 5 sec delay due to compression. Previous delays may also apply.
      // 51200 bytes is 50 × 1024.
      ExpectedResponseSize = 51200; // 50 KB
    }
  }
}
