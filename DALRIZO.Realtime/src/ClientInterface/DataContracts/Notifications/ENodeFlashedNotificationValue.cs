/*
 * One-member data-contract enum; NodeId is 0 and is serialized by its name.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ENodeFlashedNotificationValue
  {
    [EnumMember]
    NodeId
  }
}
