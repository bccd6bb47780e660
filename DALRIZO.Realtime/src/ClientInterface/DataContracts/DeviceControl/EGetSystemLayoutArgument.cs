/*
 * Names the single argument of a get-system-layout request, which is a password.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EGetSystemLayoutArgument
    {
        [EnumMember]
        Password
    }
}
