/*
 * Notification levels spaced in steps of ten from System (0) to Error (30), leaving gaps so a new
 * level can sit between existing ones without renumbering them.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ENotificationLevel
  {
    [EnumMember]
    System = 0,

    [EnumMember]
    Information=10, 
    
    [EnumMember]
    Warning=20, 
    
    [EnumMember]
    Error=30
  }
}
