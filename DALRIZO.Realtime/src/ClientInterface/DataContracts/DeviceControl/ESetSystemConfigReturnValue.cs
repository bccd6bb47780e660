/*
 * Two data-contract members with implicit values, ConfigId 0 and ConfigTimestamp 1, so reordering
 * them changes any numeric serialization.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESetSystemConfigReturnValue
  {
    [EnumMember]
    ConfigId,
    [EnumMember]
    ConfigTimestamp
  }
}
