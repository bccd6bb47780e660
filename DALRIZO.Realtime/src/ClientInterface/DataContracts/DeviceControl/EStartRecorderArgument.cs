/*
 * Five data-contract members numbered 0 to 4 in declaration order; the wire form is each member
 * name exactly as declared, so any rename breaks existing clients.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum EStartRecorderArgument
  {
    [EnumMember]
    StartTime,
    [EnumMember]
    Method,
    [EnumMember]
    Interval,
    [EnumMember]
    ScriptIndex,
    [EnumMember]
    SupressFlashing
  }
}
