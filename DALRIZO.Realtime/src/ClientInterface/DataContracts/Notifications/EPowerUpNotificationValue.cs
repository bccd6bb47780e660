/*
 * Two data-contract members, Reason at 0 and DeviceReady at 1, sent over WCF by name.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EPowerUpNotificationValue
  {
    [EnumMember]
    Reason,
    [EnumMember]
    DeviceReady
  }
}
