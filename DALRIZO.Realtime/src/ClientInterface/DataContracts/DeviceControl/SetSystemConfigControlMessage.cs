/*
 * Builds the control message that writes a system configuration to a device. By default the access
 * level is Level2, the password is empty and Flash is true. GenerateMessage sets three arguments
 * on the first command of the base Control. When Configuration holds XML, it also deserializes
 * that text into the message's Config element.
 */
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTConfigSchema;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RtControlSchema = DALRIZO.Realtime.RTControlSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class SetSystemConfigControlMessage : ControlMessage
    {
        [DataMember]
        public ESystemConfigAccessLevel AccessLevel { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool Flash { get; set; }

        [DataMember]
        public string Configuration { get; set; }

        public SetSystemConfigControlMessage()
        {
            CommandId = ECommandType.SetSystemConfig;
            Description = "Set System Configuration";
            ExpectedProcessingTime = 30000; // milliseconds
            AccessLevel = ESystemConfigAccessLevel.Level2;
            Password = string.Empty;
            Flash = true;
        }

        public override RtControlSchema.Control GenerateMessage()
        {
            var message = base.GenerateMessage();

            // The enum's integer value is sent as invariant-culture text with type VT_I2.
            var argAccessLevel = new RtControlSchema.CommandArgument(0, "VT_I2", ((int)AccessLevel).ToInvString(), "Access Level");
            var argPassword = new RtControlSchema.CommandArgument(1, "VT_BSTR", Password, "Password");
            // bool.ToString gives "True" or "False"; lowercasing sends "true" or "false".
            var argFlash = new RtControlSchema.CommandArgument(2, "VT_BOOL", Flash.ToString().ToLowerInvariant(), "Flash");
            // This list replaces the first command's arguments; the positions 0 to 2 set above
            // give the order in which they are sent.
            message.Commands[0].Argument = new List<RtControlSchema.CommandArgument> { argAccessLevel, argPassword, argFlash };

            // A null Configuration leaves message.Config as base.GenerateMessage set it; any
            // non-null string, even an empty one, is passed to Deserialize.
            if (Configuration != null)
            {
                message.Config = RTConfigSchema.EntityBase<RTConfigSchema.Config>.Deserialize(Configuration);
            }

            return message;
        }
    }
}
