/*
 * Reply to a start-recorder request. Return value 0, the recorder status, is required, while value
 * 1, the start time, falls back to DateTime.MinValue when the device omits it.
 */
using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
	[Serializable]
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class StartRecorderResponseMessage : ResponseMessage
	{
		[DataMember]
		public ERecorderStatus RecorderStatus { get; private set; }

		[DataMember]
		public DateTime StartTime { get; private set; }

		internal StartRecorderResponseMessage(Device device)
			: base(device)
		{
		}

		protected override void ParseReturnValues()
		{
			RecorderStatus = ParseReturnValue<ERecorderStatus>(0, "Recorder Status");
			StartTime = ParseReturnValueOrReturnDefault(1, DateTime.MinValue);
		}
	}
}
