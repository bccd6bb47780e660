/*
 * The ways a device connection can be made, with the data contract name ConnectionMethod. Members
 * are numbered from 0 in declaration order.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract(Name = "ConnectionMethod", Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EConnectionMethod
    {
        [EnumMember]
        SerialPort,
        [EnumMember]
        Socket,
        [EnumMember]
        ServerSocket,
        [EnumMember]
        Folder,
        [EnumMember]
        SmartguardUSB,
        [EnumMember]
        Routed,
        [EnumMember]
        DamsNtMsg,
        [EnumMember]
        RcmBlueBT,        
    }
}
