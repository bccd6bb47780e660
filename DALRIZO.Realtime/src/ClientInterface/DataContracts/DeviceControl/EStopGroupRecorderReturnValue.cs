/*
 * Three data-contract members numbered 0, 1 and 2 by declaration order; adding a member at the end
 * keeps the existing numbers.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EStopGroupRecorderReturnValue
  {
    [EnumMember]
    RecorderStatus, 
    [EnumMember]
    GroupStatuses,
    [EnumMember]
    GroupStartTimes
  }
}
