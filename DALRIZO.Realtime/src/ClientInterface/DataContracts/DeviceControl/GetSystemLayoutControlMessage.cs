/*
 * Builds the control message that asks a device for its system layout, with an optional password.
 * The constructor sets the command id, the description and the expected processing time and
 * response size. GenerateMessage takes the Control built by the base class and adds the password
 * as argument 0 of its first command.
 */
using DALRIZO.Realtime.ClientInterface.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RtControlSchema = DALRIZO.Realtime.RTControlSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class GetSystemLayoutControlMessage : ControlMessage
    {
        [DataMember]
        public string Password { get; set; }

        public GetSystemLayoutControlMessage()
        {
            CommandId = ECommandType.GetSystemLayout;
            Description = "Get System Layout";
            ExpectedProcessingTime = 20000; // millisecond
            ExpectedResponseSize = 100000; // byte
            Password = string.Empty;
        }

        public override RtControlSchema.Control GenerateMessage()
        {
            var message = base.GenerateMessage();

            var argPassword = new RtControlSchema.CommandArgument(0, "VT_BSTR", Password, "Password");
            // Replaces any argument list the base message had on its first command, so the
            // password is its only argument.
            message.Commands[0].Argument = new List<RtControlSchema.CommandArgument> { argPassword };

            return message;
        }
    }
}
