using System;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
    /// <summary>
    /// SDCardStatusChangedNotificationMessage data contract.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class SDCardStatusChangedNotificationMessage : NotificationMessage
    {
        /// <summary>
        /// Gets the current status of the memory.
        /// </summary>
        [DataMember]
        public EMemoryStatus Status { get; private set; }

        /// <summary>
        /// Gets the total size of the memory in MB.
        /// </summary>
        [DataMember]
        public int TotalSize { get; private set; }

        /// <summary>
        /// Gets the avaiable size of the memory in MB.
        /// </summary>
        [DataMember]
        public int AvaiableSize { get; private set; }

        /// <summary>
        /// Initializes a new instance of the SDCardStatusChangedNotificationMessage class.
        /// </summary>
        /// <param name="device">The real time data seamsage variables device.</param>
        internal SDCardStatusChangedNotificationMessage(Device device) : base(device)
        {
        }

        /// <summary>
        /// Parse the current notification.
        /// </summary>
        protected override void ParseNotificationValues()
        {
            // Positions 0 to 2 are fixed slots in the notification values. A missing or unparsable
            // slot gives Ok and sizes of 0, not an exception.
            Status = ParseNotificationValueOrReturnDefault<EMemoryStatus>(0, EMemoryStatus.Ok);
            // A size of 0 cannot be told apart from a missing value in this notification.
            TotalSize = ParseNotificationValueOrReturnDefault<int>(1, 0);
            AvaiableSize = ParseNotificationValueOrReturnDefault<int>(2, 0);
        }
    }
}
