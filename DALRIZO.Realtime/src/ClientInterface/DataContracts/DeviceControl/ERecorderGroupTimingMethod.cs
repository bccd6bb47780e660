/*
 * Ways a recorder group is timed: by a preconfigured interval, by a script, or chosen when the
 * recorder starts.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum ERecorderGroupTimingMethod
    {
        [EnumMember]
        PreConfiguredInterval,
        [EnumMember]
        Script,
        [EnumMember]
        SelectableAtRecorderStart
    }
}
