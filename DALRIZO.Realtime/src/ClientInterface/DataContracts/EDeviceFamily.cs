namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Type of device connected to the CollectorService.
    /// </summary>
    [DataContract(Name = "DeviceFamily", Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EDeviceFamily
    {
        /// <summary>
        /// Device family is not any of the below, or unknown.
        /// </summary>
        [EnumMember]
        Other,
        /// <summary>
        /// Members are serialized by name, so renaming any member breaks the wire contract.
        /// </summary>
        [EnumMember]
        Seaguard,
        [EnumMember]
        Smartguard,
        [EnumMember]
        DalrizoSmartSensor
    }
}
