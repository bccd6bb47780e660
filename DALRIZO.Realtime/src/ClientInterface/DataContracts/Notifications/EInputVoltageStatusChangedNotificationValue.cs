/*
 * Two data-contract members, Status (0) and Voltage (1), each written on the wire under its own
 * name.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EInputVoltageStatusChangedNotificationValue
  {
    [EnumMember]
    Status, 
    [EnumMember]
    Voltage
  }
}
