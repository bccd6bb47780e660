/*
 * Timing methods for the recorder as a whole: a fixed interval or a script.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum ERecorderTimingMethod
    {
        [EnumMember]
        FixedInterval,
        [EnumMember]
        Script,
    }
}
