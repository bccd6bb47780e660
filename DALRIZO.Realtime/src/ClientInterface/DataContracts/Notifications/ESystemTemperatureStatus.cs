/*
 * Three temperature states with Ok at 0, Low 1 and High 2, matching the layout of
 * EInputVoltageStatus.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESystemTemperatureStatus
  {
    [EnumMember]
    Ok, 
    [EnumMember]
    Low,
    [EnumMember]
    High
  }
}
