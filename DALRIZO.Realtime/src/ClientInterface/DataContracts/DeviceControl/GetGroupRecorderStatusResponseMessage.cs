/*
 * A response that maps a device's positional return values onto typed recorder and group
 * properties. ParseReturnValues reads each position with one of three helper kinds. Labelled
 * ParseReturnValue and ParseReturnValueList calls cover positions 0 to 6 and 11.
 * ParseReturnValueOrReturnDefault and ParseReturnValueListOrReturnNull take a fallback and cover
 * positions 7 to 10. The per-group values are kept as separate lists, one per property.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using DALRIZO.Realtime.RTOutSchema;
    using DALRIZO.Realtime.ClientInterface.Utilities;

    /// <summary>
    /// Response Message continaing the recorder status information.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="http://www.dalrizo.no/CollectorService")]
    public sealed class GetGroupRecorderStatusResponseMessage : ResponseMessage
    {
        [DataMember]
        public ERecorderStatus RecorderStatus { get; private set; }

        [DataMember]
        public List<string> GroupNames { get; private set; }

        [DataMember]
        public List<double> GroupIntervals { get; private set; }

        [DataMember]
        public List<double> GroupLimits { get; private set; }

        [DataMember]
        public List<DateTime> GroupStartTimes { get; private set; }

        [DataMember]
        public List<ERecorderGroupTimingMethod> GroupTimingMethods { get; private set; }

        [DataMember]
        public List<ERecorderGroupStatus> GroupStatuses { get; private set; }

        [DataMember]
        public List<int> GroupSensorCount { get; private set; }

        [DataMember]
        public List<double> DefaultIntervalValues { get; private set; }

        /// <summary>
        /// Stays null unless position 7 holds a non-empty string.
        /// </summary>
        [DataMember]
        public List<EnumValue> EnumIntervalValues { get; private set; }

        [DataMember]
        public string Notification { get; private set; }

        [DataMember]
        public bool ControlDisabled { get; private set; }

        internal GetGroupRecorderStatusResponseMessage(Device device) : base(device) { }

        protected override void ParseReturnValues()
        {
            // Position 0. The group lists below are not assigned in index order; for example
            // GroupStartTimes comes from position 2 and GroupStatuses from position 1.
            RecorderStatus = ParseReturnValue<ERecorderStatus>(0, "Recorder Status");

            GroupNames = ParseReturnValueList<string>(3, "Group Names");
            GroupIntervals = ParseReturnValueList<double>(4, "Group Intervals");
            GroupLimits = ParseReturnValueList<double>(5, "Group Interval Limits");
            GroupStartTimes = ParseReturnValueList<DateTime>(2, "Group Start Times");
            // Position 11 is read with the labelled list parser, though it comes after the
            // fallback positions 7 to 10.
            GroupTimingMethods = ParseReturnValueList<ERecorderGroupTimingMethod>(11, "Group Timing Methods");
            GroupStatuses = ParseReturnValueList<ERecorderGroupStatus>(1, "Group Statuses");
            GroupSensorCount = ParseReturnValueList<int>(6, "Group Sensor Count");

            // Position 8 is the only list that can end up null rather than filled.
            DefaultIntervalValues = ParseReturnValueListOrReturnNull<double>(8);
            // Read as raw text with null as fallback. The check below is needed because
            // CreateFromEnumAttribute throws ArgumentNullException on null or empty input.
            string enumIntervalValues = ParseReturnValueOrReturnDefault<string>(7, null);

            if (String.IsNullOrEmpty(enumIntervalValues) == false)
            {
                // Parses description=value pairs separated by ; or ,. For example "Low=1;High=2"
                // gives (1, "Low") and (2, "High"). A non-empty string with no pair throws
                // ArgumentException.
                EnumIntervalValues = EnumValue.CreateFromEnumAttribute(enumIntervalValues);
            }

            // A missing notification becomes an empty string, and a missing ControlDisabled flag
            // becomes false.
            Notification = ParseReturnValueOrReturnDefault<string>(9, String.Empty);
            ControlDisabled = ParseReturnValueOrReturnDefault<bool>(10, false);
        }
    }
}
