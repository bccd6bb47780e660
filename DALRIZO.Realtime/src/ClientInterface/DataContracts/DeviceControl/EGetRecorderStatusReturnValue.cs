/*
 * Keys the values a recorder status query returns, such as status, start time, method, interval,
 * script data and limits.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The integers follow declaration order from 0, so reordering changes every cast value, while
    /// serialization goes by name.
    /// </summary>
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EGetRecorderStatusReturnValue
    {
        [EnumMember]
        Status,
        [EnumMember]
        StartTime,
        [EnumMember]
        Method,
        [EnumMember]
        Interval,
        [EnumMember]
        ScriptIndex,
        [EnumMember]
        ScriptList,
        [EnumMember]
        Limit,
        [EnumMember]
        DecimalIntervalSupport,
        [EnumMember]
        IntervalEnum,
        [EnumMember]
        IntervalDefaults,
        [EnumMember]
        Notification,
        [EnumMember]
        ControlDisabled,
    }
}
