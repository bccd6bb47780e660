/*
 * Names the arguments of a flash-system-config request: an access level and a password.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EFlashSystemConfigArgument
    {
        [EnumMember]
        AccessLevel,
        [EnumMember]
        Password
    }

}
