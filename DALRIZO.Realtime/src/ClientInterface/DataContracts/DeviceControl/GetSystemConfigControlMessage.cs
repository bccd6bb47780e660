/*
 * Builds the device request that reads the system configuration. It adds an access level and a
 * password as the command's two arguments on top of what the base control message generates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTControlSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
	[Serializable]
	[DataContract(Namespace = Constants.ServiceNamespace)]
	public class GetSystemConfigControlMessage : ControlMessage
	{
		[DataMember]
		public ESystemConfigAccessLevel AccessLevel { get; set; }

		[DataMember]
		public string Password { get; set; }

		public GetSystemConfigControlMessage()
		{
			CommandId = ECommandType.GetSystemConfig;
			Description = "Get System Configuration";
			ExpectedProcessingTime = 20000;
			ExpectedResponseSize = 100000;
			// These defaults let a caller send the request without setting anything: access level
			// 2 and an empty password.
			AccessLevel = ESystemConfigAccessLevel.Level2;
			Password = String.Empty;
		}

		public override Control GenerateMessage()
		{
			const int accessLevelIndex = 0;
			const int passwordIndex = 1;
			var result = base.GenerateMessage();

			// The level is sent as its integer value, formatted as invariant text and typed VT_I2.
			var accessLevel = new CommandArgument(accessLevelIndex, "VT_I2", ((int)AccessLevel).ToInvString(), "Access Level");
			var password = new CommandArgument(passwordIndex, "VT_BSTR", Password, "Password");

			// Replaces any argument list the base produced for the first command, so only argument
			// indexes 0 and 1 are sent.
			result.Commands[0].Argument = new List<CommandArgument>() {accessLevel, password};

			return result;
		}
	}
}
