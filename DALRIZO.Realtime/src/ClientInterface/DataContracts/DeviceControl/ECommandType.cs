/*
 * Lists the device-control command kinds. Each member has [EnumMember], so the data contract
 * serializer writes them by name, and the explicit integers fix the numeric values for code that
 * casts them.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum ECommandType
    {
        /// <summary>
        /// None has no initializer, so its value is 0, which is below every other member.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        GetSystemStatus = 101,
        [EnumMember]
        SystemReset = 102,
        [EnumMember]
        GetSystemConfig = 110,
        [EnumMember]
        SetSystemConfig = 111,
        [EnumMember]
        FlashSystemConfig = 112,
        [EnumMember]
        GetSystemLayout = 120,
        [EnumMember]
        SetSystemLayout = 121,
        [EnumMember]
        GetSensorInformation = 140,
        [EnumMember]
        GetRecorderStatus = 201,
        [EnumMember]
        StartRecorder = 202,
        [EnumMember]
        StopRecorder = 203,
        [EnumMember]
        GetGroupRecorderStatus = 221,
        [EnumMember]
        StartGroupRecorder = 222,
        [EnumMember]
        StopGroupRecorder = 223
    }
}
