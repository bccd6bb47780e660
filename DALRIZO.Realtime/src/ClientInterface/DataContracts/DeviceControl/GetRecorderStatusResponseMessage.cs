using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    /// <summary>
    /// GetRecorderStatusResponseMessage data contract. 
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class GetRecorderStatusResponseMessage : ResponseMessage
    {
        /// <summary>
        /// Gets or sets the recorder status.
        /// </summary>
        [DataMember]
        public ERecorderStatus RecorderStatus { get; private set; }

        /// <summary>
        /// Gets or sets the recording interval.
        /// </summary>
        [DataMember]
        public double Interval { get; private set; }

        /// <summary>
        /// Gets or sets the recording interval limit.
        /// </summary>
        [DataMember]
        public double IntervalLimit { get; private set; }

        /// <summary>
        /// Gets the start time of the recorder.
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Gets the timing method of the recorder.
        /// </summary>
        [DataMember]
        public ERecorderTimingMethod TimingMethod { get; private set; }

        /// <summary>
        /// Gets the recorder script names.
        /// </summary>
        [DataMember]
        public List<string> ScriptNames { get; private set; }

        /// <summary>
        /// Gets the selected recorder script index.
        /// </summary>
        [DataMember]
        public int SelectedScriptIndex { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device supports decimal intervals.
        /// </summary>
        [DataMember]
        public bool DecimalIntervalSupport { get; private set; }

        /// <summary>
        /// Gets the default recording interval values.
        /// </summary>
        [DataMember]
        public List<double> DefaultIntervalValues { get; private set; }

        /// <summary>
        /// Gets the enum recording interval values.
        /// </summary>
        [DataMember]
        public List<EnumValue> EnumIntervalValues { get; private set; }

        /// <summary>
        /// Gets a notification to present to the user.
        /// </summary>
        [DataMember]
        public string Notification { get; private set; }

        /// <summary>
        /// Gets a value indicating if sessions supports only reading.
        /// </summary>
        [DataMember]
        public bool ControlDisabled { get; private set; }

        /// <summary>
        /// Initializes a new instance of the GetRecorderStatusResponseMessage class.
        /// </summary>
        /// <param name="device">The real time data seamsage variables device.</param>
        internal GetRecorderStatusResponseMessage(Device device) : base(device)
        {
        }

        /// <summary>
        /// Parses the control message ControlReturnVariables property and fills in the available data.
        /// </summary>
        protected override void ParseReturnValues()
        {
            // Slots 0, 3 and 6 are required and go through ParseReturnValue. The other slots fall
            // back to defaults when missing.
            RecorderStatus = ParseReturnValue<ERecorderStatus>(0, "Recorder Status");
            Interval = ParseReturnValue<double>(3, "Recorder Interval");
            IntervalLimit = ParseReturnValue<double>(6, "Recorder Interval Limit");

            TimingMethod = ParseReturnValueOrReturnDefault<ERecorderTimingMethod>(2, ERecorderTimingMethod.FixedInterval);
            ScriptNames = ParseReturnValueListOrReturnNull<string>(5);
            // The defaults -1 and DateTime.MinValue mean "not provided", so compare against them
            // instead of treating them as real values.
            SelectedScriptIndex = ParseReturnValueOrReturnDefault<int>(4, -1); //-1=Default value
            StartTime = ParseReturnValueOrReturnDefault<DateTime>(1, DateTime.MinValue);//MinValue=Default value

            DecimalIntervalSupport = ParseReturnValueOrReturnDefault<bool>(7, false);
            // The list slots 5 and 9 can stay null; callers must check for null before using them.
            DefaultIntervalValues = ParseReturnValueListOrReturnNull<double>(9);
            string enumValues = ParseReturnValueOrReturnDefault<string>(8, null);
            // EnumIntervalValues is set only when slot 8 has text; otherwise it stays null, never
            // an empty list.
            if (!string.IsNullOrEmpty(enumValues))
            {
                EnumIntervalValues = EnumValue.CreateFromEnumAttribute(enumValues);
            }

            // The notification defaults to an empty string, never null.
            Notification = ParseReturnValueOrReturnDefault<string>(10, String.Empty);
            ControlDisabled = ParseReturnValueOrReturnDefault<bool>(11, false);
        }
    }
}
