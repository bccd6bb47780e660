using System;
using System.Linq;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
    /// <summary>
    /// A notification that Node identifier was flash to or from the collector
    /// </summary>
    [DataContract(Namespace = Constants.DefaultWcfNamespace)]
    [Serializable]
    public class NodeFlashedNotificationMessage : NotificationMessage
    {
        /// <summary>
        /// The id of the node that was flashed
        /// </summary>
        [DataMember]
        public string NodeId { get;  private set; }

        /// <summary>
        /// Values are filled in through ParseNotificationValues, not set by callers.
        /// </summary>
        internal NodeFlashedNotificationMessage(RTOutSchema.Device device)
            : base(device)
        { 
        }

        /// <summary>
        /// Parses the notification values and prepares the notification message
        /// </summary>
        protected override void ParseNotificationValues()
        {
            // When value 0 is absent, NodeId becomes an empty string rather than null.
            NodeId = ParseNotificationValueOrReturnDefault<string>(0, string.Empty);
        }
    }
}
