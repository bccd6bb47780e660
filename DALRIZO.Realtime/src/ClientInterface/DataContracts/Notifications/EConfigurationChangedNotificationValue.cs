/*
 * Data-contract enum of two members, ConfigId and ConfigTime, serialized by name because neither
 * [EnumMember] sets a Value.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EConfigurationChangedNotificationValue
  {
    [EnumMember]
    ConfigId,
    [EnumMember]
    ConfigTime
  }
}
