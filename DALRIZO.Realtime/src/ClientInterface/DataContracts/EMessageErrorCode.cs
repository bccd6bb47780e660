namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The error codes that are supported for the error messages.
    /// </summary>
    [DataContract(Name = "MessageErrorCode", Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EMessageErrorCode
    {
        /// <summary>
        /// If there is an framing error. 
        /// </summary>
        [EnumMember]
        FramingError,

        /// <summary>
        /// If there is a checksum error. 
        /// </summary>
        [EnumMember]
        ChecksumError,

        /// <summary>
        /// If the message format is invalid. 
        /// </summary>
        [EnumMember]
        MessageFormatError,

        /// <summary>
        /// If a message is lost in the system. 
        /// </summary>
        [EnumMember]
        MessageLost,

        /// <summary>
        /// If a routing error occured while routing a request. 
        /// </summary>
        [EnumMember]
        RoutingError,
    }
}
