/*
 * Notification type codes with explicit numbers grouped by hundreds: 1xx for power and connection,
 * 2xx recorder, 3xx configuration and flash, 4xx device status; None is 0 and is the default.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  [Serializable]
  [DataContract( Namespace = DALRIZOServiceContractAttribute.Namespace )]
  public enum ENotificationType
  {
    [EnumMember]
    None=0,
    [EnumMember]
    PowerUp=100,
    [EnumMember]
    DeviceReady =101,
    [EnumMember]
    ConnectionEstablished=110,
    [EnumMember]
    RecorderStarted=201, 
    [EnumMember]
    RecorderArmed=202, 
    [EnumMember]
    RecorderStopped=203,
    [EnumMember]
    RecorderGroupStarted=210,
    [EnumMember]
    RecorderGroupArmed=211,
    [EnumMember]
    RecorderGroupStopped=212,
    /// <summary>
    /// RecorderStatusChanged takes 299, the top of the 2xx block, kept apart from the 201 to 212
    /// start, arm and stop codes.
    /// </summary>
    [EnumMember]
    RecorderStatusChanged=299,
    [EnumMember]
    ConfigurationChanged=301,
    [EnumMember]
    FlashProcessStarted = 302,
    [EnumMember]
    NodeFlashed=303, 
    [EnumMember]
    FlashProcessCompleted = 304, 
    [EnumMember]
    FlashProcessFailed=305,
    [EnumMember]
    SDCardStatusChanged=401,
    [EnumMember]
    RAMStatusChanged=410,
    [EnumMember]
    InputVoltageStatusChanged=421,
    [EnumMember]
    SystemTemperatureStatusChanged=430
  }
}
