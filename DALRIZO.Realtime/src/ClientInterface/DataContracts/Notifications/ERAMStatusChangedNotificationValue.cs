/*
 * Three data-contract members numbered 0 to 2 by order; inserting a member before AvailableSize
 * would shift its number.
 */
using System;
using System.Runtime.Serialization;


namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ERAMStatusChangedNotificationValue
  {
    [EnumMember]
    Status,
    [EnumMember]
    TotalSize,
    [EnumMember]
    AvailableSize
  }
}
