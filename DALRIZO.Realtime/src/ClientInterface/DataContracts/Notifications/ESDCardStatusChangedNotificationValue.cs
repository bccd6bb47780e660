/*
 * Mirrors ERAMStatusChangedNotificationValue member for member, Status, TotalSize and
 * AvailableSize at 0 to 2, as a separate contract type.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESDCardStatusChangedNotificationValue
  {
    [EnumMember]
    Status, 
    [EnumMember]
    TotalSize, 
    [EnumMember]
    AvailableSize
  }
}
