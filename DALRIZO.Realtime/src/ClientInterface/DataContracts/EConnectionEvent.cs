namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a connection event.
    /// </summary>
    [DataContract(Name = "ConnectionEvent", Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EConnectionEvent
    {
        /// <summary>
        /// The default value, meaning no event has occurred.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// A new data message is available for the connection.
        /// </summary>
        [EnumMember]
        NewDataMessage,

        /// <summary>
        /// A new error message is available for the connection.
        /// </summary>
        [EnumMember]
        NewErrorMessage,

        /// <summary>
        /// A new notification message is available for the connection.
        /// </summary>
        [EnumMember]
        NewNotificationMessage,

        /// <summary>
        /// The connection has been closed.
        /// </summary>
        [EnumMember]
        ConnectionClosed,

        /// <summary>
        /// The connection has been opened.
        /// </summary>
        [EnumMember]
        ConnectionOpened
    }
}
