/*
 * A notification that a device's configuration changed. ParseNotificationValues reads the
 * configuration id from notification position 0 and its timestamp from position 1, both through
 * the labelled parser.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using DALRIZO.Realtime.RTOutSchema;
    /// <summary>
    /// Notification message that reports when device configuration has changed from last notification.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.dalrizo.no/CollectorService")]
    public class ConfigurationChangedNotificationMessage : NotificationMessage
    {
        [DataMember]
        public string ConfigId { get; private set; }

        [DataMember]
        public DateTime ConfigTime { get; private set; }

        internal ConfigurationChangedNotificationMessage(Device device) : base(device) { }

        protected override void ParseNotificationValues()
        {
            // The labels name the values for the base parser. The position order, 0 then 1, must
            // match the device's notification layout.
            ConfigId = ParseNotificationValue<string>(0, "Configuration ID");
            ConfigTime = ParseNotificationValue<DateTime>(1, "Configuration Timestamp");
        }
    }
}
