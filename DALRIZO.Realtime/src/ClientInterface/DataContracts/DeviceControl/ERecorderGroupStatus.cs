/*
 * States one recorder group can be in: recording, stopped, disabled or armed, numbered 0 to 3.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum ERecorderGroupStatus
    {
        [EnumMember]
        Recording,
        [EnumMember]
        Stopped,
        [EnumMember]
        Disabled,
        [EnumMember]
        Armed,
    }
}
