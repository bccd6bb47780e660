/*
 * Formats the incoming data can take, with the data contract name InputFormat. Members are
 * numbered 0 to 2 in declaration order.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract(Name = "InputFormat", Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EInputFormat
    {
        [EnumMember]
        DalrizoRealTime,
        [EnumMember]
        CustomDataFormat,
        [EnumMember]
        PortForwarding
    }
}
