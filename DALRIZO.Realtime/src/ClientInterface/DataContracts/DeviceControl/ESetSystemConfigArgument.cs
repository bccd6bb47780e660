/*
 * Declares a WCF data-contract enum of three members; each [EnumMember] without a Value is written
 * by its name, so renaming one breaks clients.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESetSystemConfigArgument
  {
    [EnumMember]
    AccessLevel,
    [EnumMember]
    Password,
    [EnumMember]
    Flash
  }
}
