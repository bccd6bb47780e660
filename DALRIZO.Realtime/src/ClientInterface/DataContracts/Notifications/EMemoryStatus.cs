/*
 * Four data-contract states numbered 0 to 3; Ok is 0 and so is the default, and Full is 3.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EMemoryStatus
  {
    [EnumMember]
    Ok, 
    [EnumMember]
    Removed,
    [EnumMember]
    LowMemory, 
    [EnumMember]
    Full
  }
}
