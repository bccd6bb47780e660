/*
 * One-member data-contract enum; GroupIndexes is value 0 and is sent under its name in WCF
 * messages.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EStopGroupRecorderArgument
  {
    [EnumMember]
    GroupIndexes
  }
}
