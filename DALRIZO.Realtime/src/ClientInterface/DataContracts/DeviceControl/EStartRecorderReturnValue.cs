/*
 * Two data-contract members; a default-initialized field of this type reads as Status, since
 * Status holds value 0.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EStartRecorderReturnValue
  {
    [EnumMember]
    Status,
    [EnumMember]
    StartTime
  }
}
