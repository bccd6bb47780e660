/*
 * States of the recorder as a whole, with the same four names and order as the group status.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum ERecorderStatus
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
