/*
 * Three status values with Ok at 0, so a default-initialized field of this type reads as Ok.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EInputVoltageStatus
  {
    [EnumMember]
    Ok, 
    [EnumMember]
    Low,
    [EnumMember]
    High
  }
}
