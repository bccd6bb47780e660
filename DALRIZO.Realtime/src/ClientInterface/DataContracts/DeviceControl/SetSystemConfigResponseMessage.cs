/*
 * Reply to a set-system-config request. It reads two required return values: id 0 as the
 * configuration id and id 1 as its timestamp. If either is absent, ParseReturnValue throws and the
 * base class marks the response invalid.
 */
using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
	[Serializable]
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class SetSystemConfigResponseMessage : ResponseMessage
	{
		[DataMember]
		public string ConfigurationId { get; private set; }

		[DataMember]
		public DateTime ConfigurationTimestamp { get; private set; }

		internal SetSystemConfigResponseMessage(Device device)
			: base(device)
		{
		}

		protected override void ParseReturnValues()
		{
			ConfigurationId = ParseReturnValue<string>(0, "Configuration ID");
			ConfigurationTimestamp = ParseReturnValue<DateTime>(1, "Configuration Timestamp");
		}
	}
}
