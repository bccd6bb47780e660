/*
 * Single-member data-contract enum; TimeAdjustment is 0, which is also the default value of any
 * field of this type.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESetSystemTimeReturnValue
  {
    [EnumMember]
    TimeAdjustment
  }
}
