/*
 * Two-member data-contract enum; each [EnumMember] without a Value is serialized under its own
 * name, Password or AutomaticRestart.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESetSystemLayoutArgument
  {
    [EnumMember]
    Password,
    [EnumMember]
    AutomaticRestart
  }
}
