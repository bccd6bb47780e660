/*
 * A notification message that carries a system temperature status and a temperature value, which
 * its ParseNotificationValues override fills.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class SystemTemperatureStatusChangedNotificationMessage : NotificationMessage
    {
        [DataMember]
        public ESystemTemperatureStatus Status { get; private set; }

        [DataMember]
        public double Temperature { get; private set; }

        internal SystemTemperatureStatusChangedNotificationMessage(RTOutSchema.Device device)
            : base(device)
        {
        }


        protected override void ParseNotificationValues()
        {
            // Notification value 0 becomes the status and value 1 becomes the temperature. The
            // defaults passed are Ok and 0.
            Status = ParseNotificationValueOrReturnDefault<ESystemTemperatureStatus>(0, ESystemTemperatureStatus.Ok);
            Temperature = ParseNotificationValueOrReturnDefault<double>(1, 0d);
        }
    }
}
