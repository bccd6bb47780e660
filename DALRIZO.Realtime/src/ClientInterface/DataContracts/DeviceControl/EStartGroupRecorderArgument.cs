/*
 * Data-contract enum with two implicit members, GroupIndexes at 0 and Intervals at 1, serialized
 * by name over WCF.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EStartGroupRecorderArgument
  {
    [EnumMember]
    GroupIndexes,
    [EnumMember]
    Intervals
  }
}
