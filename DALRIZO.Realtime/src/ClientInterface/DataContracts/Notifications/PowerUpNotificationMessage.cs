#region

using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTOutSchema;

#endregion

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
    /// <summary>
    ///     Represents a event that notifies us that the device is powered up.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class PowerUpNotificationMessage : NotificationMessage
    {
        /// <summary>
        ///     Represents the reason the device was powered up.
        /// </summary>
        [DataMember]
        public EPowerUpReason PowerUpReason { get; private set; }

        /// <summary>
        ///     Represents whether or not the power up was complete.
        /// </summary>
        [DataMember]
        public bool DeviceReady { get; private set; }

        /// <summary>
        /// Only created inside this assembly, from the device that raised the notification.
        /// </summary>
        internal PowerUpNotificationMessage(Device device)
            : base(device)
        {
        }

        /// <summary>
        /// Index 0 holds the power-up reason and index 1 the ready flag; each falls back to a
        /// default when it cannot be parsed.
        /// </summary>
        protected override void ParseNotificationValues()
        {
            PowerUpReason = ParseNotificationValueOrReturnDefault(0, EPowerUpReason.PowerOn);
            // Defaulting to true reports the device as ready whenever the value is absent or
            // unreadable.
            DeviceReady = ParseNotificationValueOrReturnDefault(1, true);
        }
    }
}
