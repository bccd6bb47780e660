/*
 * An immutable carrier for a remote operation's status text and its optional start and timeout
 * times. DuplexCollectorServiceCallback copies these into RemoteStatusUpdateEventArgs.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// 	<para>Defines the RemoteStatusInfo entity class</para>
    /// </summary>
    [Serializable]
    [DataContract(Name = "RemoteStatusInfo", Namespace = "http://www.dalrizo.no/CollectorService")]
    [ImmutableObject(true)]
    public class RemoteStatusInfo : EntityBase
    {
        [DataMember]
        public string Status { get; private set; }

        /// <summary>
        /// Null when the operation's start time was not supplied.
        /// </summary>
        [DataMember]
        public DateTime? OperationStarted { get; private set; }

        [DataMember]
        public DateTime? OperationTimeout { get; private set; }

        /// <summary>
        /// Stores the values as given, with no validation. Both times may be null.
        /// </summary>
        public RemoteStatusInfo(string status, DateTime? operationStarted, DateTime? operationTimeout)
        {
            Status = status;
            OperationStarted = operationStarted;
            OperationTimeout = operationTimeout;
        }
    }
}
