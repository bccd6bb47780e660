/*
 * Two data-contract modes; Normal is value 0, so an unset field of this type means Normal.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESystemOperatorMode
  {
    [EnumMember]
    Normal,
    [EnumMember]
    LocallyOperated
  }
}
