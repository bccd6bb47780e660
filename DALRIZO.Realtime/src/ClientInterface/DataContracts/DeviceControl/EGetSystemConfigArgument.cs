/*
 * Names the arguments of a get-system-config request: an access level and a password.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EGetSystemConfigArgument
    {
        [EnumMember]
        AccessLevel,
        [EnumMember]
        Password
    }
}
