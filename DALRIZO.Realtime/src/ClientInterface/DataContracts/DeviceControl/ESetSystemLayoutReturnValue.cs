/*
 * Data-contract enum whose members take implicit values 0 and 1; only members marked [EnumMember]
 * can cross the service boundary.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ESetSystemLayoutReturnValue
  {
    [EnumMember]
    LayoutId, 
    [EnumMember]
    LayoutTimestamp
  }
}
