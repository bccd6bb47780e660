/*
 * Request message for the device's system status; it sets only the command id and description and
 * adds no arguments.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
	[Serializable]
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class GetSystemStatusControlMessage : ControlMessage
	{
		public GetSystemStatusControlMessage()
		{
			CommandId = ECommandType.GetSystemStatus;
			Description = "Get System Status";
		}
	}
}
