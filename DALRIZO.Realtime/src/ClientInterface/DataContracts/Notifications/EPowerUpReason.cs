/*
 * Three power-up causes numbered 0 to 2; an unset field of this type reads as PowerOn (0).
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EPowerUpReason
  {
    [EnumMember]
    PowerOn, 
    [EnumMember]
    ManualReset,
    [EnumMember]
    WatchdogReset
  }
}
