/*
 * Keys the values a system status query returns: system time, operator mode, memory sizes and free
 * space, and battery voltage.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EGetSystemStatusReturnValue
    {
        [EnumMember]
        SystemTime,        
        [EnumMember]
        OperatorMode,
        [EnumMember]
        SdMemSize,
        [EnumMember]
        SdMemFree,
        [EnumMember]
        RamMemSize,
        [EnumMember]
        RamMemFree,
        [EnumMember]
        BatteryVoltage
    }
}
