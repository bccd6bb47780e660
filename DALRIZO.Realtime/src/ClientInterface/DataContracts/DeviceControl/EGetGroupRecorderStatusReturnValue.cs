/*
 * Keys the values a group recorder status query returns, such as recorder status and per-group
 * statuses, times, names, intervals, limits and timing methods.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    /// <summary>
    /// No member has an explicit value, so the integers follow declaration order from 0, and
    /// inserting a member shifts every later integer.
    /// </summary>
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EGetGroupRecorderStatusReturnValue
    {
        [EnumMember]
        RecorderStatus,
        [EnumMember]
        GroupStatuses,
        [EnumMember]
        GroupStartTimes,
        [EnumMember]
        GroupNames,
        [EnumMember]
        GroupIntervals,
        [EnumMember]
        GroupLimits,
        [EnumMember]
        GroupSensorCount,
        [EnumMember]
        IntervalEnum,
        [EnumMember]
        IntervalDefaults,
        [EnumMember]
        Notification,
        [EnumMember]
        ControlDisabled,
        [EnumMember]
        GroupTimingMethods,
    }
}
