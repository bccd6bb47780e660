/*
 * Request message that stops the recorder; only the command id and description are set, with no
 * arguments.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
	[Serializable]
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class StopRecorderControlMessage : ControlMessage
	{
		public StopRecorderControlMessage()
		{
			CommandId = ECommandType.StopRecorder;
			Description = "Stop Recorder";
		}
	}
}
