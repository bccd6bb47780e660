/*
 * A response that reads the device's system status from return positions 0 to 6. Every value is
 * optional. Numeric values fall back to their type's MinValue, so a missing reading shows as the
 * minimum rather than as zero.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using DALRIZO.Realtime.RTOutSchema;

    /// <summary>
    /// Response Message containing the system status of the device.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.dalrizo.no/CollectorService")]
    public class GetSystemStatusResponseMessage : ResponseMessage
    {
        [DataMember]
        public DateTime SystemTime { get; private set; }

        [DataMember]
        public ESystemOperatorMode SystemOperatorMode { get; private set; }

        [DataMember]
        public double SDCardSize { get; private set; }

        [DataMember]
        public double SDCardFree { get; private set; }

        [DataMember]
        public int RamSize { get; private set; }

        [DataMember]
        public int RamFree { get; private set; }

        [DataMember]
        public double BatteryVoltage { get; private set; }

        internal GetSystemStatusResponseMessage(Device device) : base(device) { }

        /// <summary>
        /// Each position has its own fallback. SystemTime becomes DateTime.MinValue and the card,
        /// RAM and battery values become double.MinValue or int.MinValue.
        /// </summary>
        protected override void ParseReturnValues()
        {
            SystemTime = ParseReturnValueOrReturnDefault<DateTime>(0, DateTime.MinValue);
            // A missing mode reads as Normal, which looks the same as a device that actually
            // reported Normal.
            SystemOperatorMode = ParseReturnValueOrReturnDefault<ESystemOperatorMode>(1, ESystemOperatorMode.Normal);
            SDCardSize = ParseReturnValueOrReturnDefault<double>(2, double.MinValue);
            SDCardFree = ParseReturnValueOrReturnDefault<double>(3, double.MinValue);
            RamSize = ParseReturnValueOrReturnDefault<int>(4, int.MinValue);
            RamFree = ParseReturnValueOrReturnDefault<int>(5, int.MinValue);
            BatteryVoltage = ParseReturnValueOrReturnDefault<double>(6, double.MinValue);
        }
    }
}
