/*
 * Notification message that carries a device's input voltage status and measured voltage, filled
 * in by overriding the base class's value-parsing hook with two typed reads.
 */
using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.FormatConversion;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
    /// <summary>
    /// When the status of the logger voltage changes low status changes are enabled.
    /// </summary>
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService"), Serializable]
    public class InputVoltageStatusChangedNotificationMessage : NotificationMessage
    {
        internal InputVoltageStatusChangedNotificationMessage(Device device)
            : base(device)
        { }

        [DataMember]
        public EInputVoltageStatus Status { get; private set; }

        [DataMember]
        public double Voltage { get; private set; }


        protected override void ParseNotificationValues()
        {
            // Status comes from notification value 0 and Voltage from value 1, with Ok and 0.0
            // handed to the parser as the fallbacks.
            Status = ParseNotificationValueOrReturnDefault<EInputVoltageStatus>(0, EInputVoltageStatus.Ok);
            Voltage = ParseNotificationValueOrReturnDefault(1, 0.0);
        }
    }
}
