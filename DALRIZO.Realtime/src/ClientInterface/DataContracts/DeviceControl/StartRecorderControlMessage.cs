using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTControlSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl {

	/// <summary>
	/// Control message for starting recording on the device.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = ControlMessage.ServiceNamespace)]
	public class StartRecorderControlMessage : ControlMessage {
		/// <summary>
		/// Gets or sets the time to start recording from.
		/// </summary>
		[DataMember]
		public DateTime StartTime { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether to use the specified StartTime, or use/default to some deterministic date.
		/// </summary>
		[DataMember]
		public bool StartTimeSpecified { get; set; }

		/// <summary>
		///Gets or sets whether to synchronize ping entry time or not.
		/// </summary>
		[DataMember]
		public ERecorderTimingMethod TimingMethod { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether to use the specified TimingMethod or use/default to the most appropriate method.
		/// </summary>
		[DataMember]
		public bool TimingMethodSpecified { get; set; }

		/// <summary>
		/// Gets or sets the recording interval.
		/// </summary>
		[DataMember]
		public double RecordingInterval { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether to use the specified RecordingInterval or use/default to some arbitrary value.
		/// </summary>
		[DataMember]
		public bool RecordingIntervalSpecified { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether to use decimals or integers in RecordingInterval.
		/// </summary>
		[DataMember]
		public bool DecimalIntervalSupport { get; set; }

		/// <summary>
		/// Gets or sets the index of the script to execute..
		/// </summary>
		[DataMember]
		public int ScriptIndex { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether to use the specified script index or use/default to any script that is available on the device
		/// </summary>
		[DataMember]
		public bool ScriptIndexSpecified { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether to flash the recorder before starting recording.
		/// </summary>
		[DataMember]
		public bool SuppressFlashing { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating weather to use the specified SuppressFlashing value or use/default to some value.
		/// </summary>
		[DataMember]
		public bool SuppressFlashingSpecified { get; set; }


		/// <summary>
		/// Sets the command type and description for a start-recorder command. Nothing else is
		/// initialised, so every Specified flag starts false and the command carries no arguments.
		/// </summary>
		public StartRecorderControlMessage() {
			CommandId = ECommandType.StartRecorder;
			Description = "Start Recorder";
		}

		/// <summary>
		/// Each argument is added only when its Specified flag is set, so an unset value is left
		/// out instead of sent as a default. The ids 0 to 4 stay fixed whichever arguments are
		/// present. Only the first command of the base message receives the arguments.
		/// </summary>
		public override DALRIZO.Realtime.RTControlSchema.Control GenerateMessage() {
			var controlMsg = base.GenerateMessage();
			var args = new System.Collections.Generic.List<CommandArgument>();

			// The format is invariant and always ends in a literal Z, so a local StartTime gets
			// labelled as UTC without conversion.
			if (StartTimeSpecified)
				args.Add(new CommandArgument(0, "VT_DATE", StartTime.ToInvString("yyyy-MM-ddTHH:mm:ss.fffZ"), "Start Time"));
			if (TimingMethodSpecified)
				args.Add(new CommandArgument(1, "VT_I2", ((int)TimingMethod).ToInvString(), "Timing Method"));
			if (RecordingIntervalSpecified) {
				// The integer form truncates toward zero, so an interval of 2.7 is sent as 2.
				if (DecimalIntervalSupport)
					args.Add(new CommandArgument(2, "VT_R4", RecordingInterval.ToInvString(), "Interval"));
				else
					args.Add(new CommandArgument(2, "VT_I4", ((int)RecordingInterval).ToInvString(), "Interval"));
			}
			if (ScriptIndexSpecified)
				args.Add(new CommandArgument(3, "VT_I2", ScriptIndex.ToInvString(), "Script Index"));
			// bool.ToString gives "True" or "False", and it is lowered here to "true" or "false".
			if (SuppressFlashingSpecified)
				args.Add(new CommandArgument(4, "VT_BOOL", SuppressFlashing.ToString().ToLowerInvariant(), "Suppress Flash"));

			controlMsg.Commands[0].Argument = new System.Collections.Generic.List<CommandArgument>(args);
			return controlMsg;
		}
	}
}
