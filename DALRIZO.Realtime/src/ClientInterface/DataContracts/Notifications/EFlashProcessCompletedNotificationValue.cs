/*
 * Single data-contract member ResetRequired, value 0, which is also the default of any field of
 * this type.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EFlashProcessCompletedNotificationValue
  {
    [EnumMember]
    ResetRequired
  }
}
