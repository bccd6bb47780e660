using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTControlSchema;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    /// <summary>
    /// FlashSystemConfigControlMessage data contract.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class FlashSystemConfigControlMessage : ControlMessage
    {
        /// <summary>
        /// Gets or sets the current access level.
        /// </summary>
        [DataMember]
        public ESystemConfigAccessLevel AccessLevel { get; set; }

        /// <summary>
        /// Gets or sets the current password.
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Initializes a new instance of the FlashSystemConfigControlMessage class.
        /// </summary>
        public FlashSystemConfigControlMessage()
        {
            CommandId = ECommandType.FlashSystemConfig;
            Description = "Flash System Configuration";
            // Defaults to Level2 with an empty password until the caller sets them.
            AccessLevel = ESystemConfigAccessLevel.Level2;
            Password = string.Empty;
        }

        /// <summary>
        /// Generate a control message from the current object.
        /// </summary>
        /// <returns>The control message generated for the current object.</returns>
        public override Control GenerateMessage()
        {
            Control ctrl = base.GenerateMessage();
            // Argument positions and variant types are fixed: 0 holds the access level as a VT_I2
            // integer string, 1 holds the password as VT_BSTR.
            CommandArgument arg1 = new CommandArgument(0, "VT_I2", ((int)AccessLevel).ToInvString(), "Access Level");
            CommandArgument arg2 = new CommandArgument(1, "VT_BSTR", Password, "Password");
            // This replaces any arguments the base class set on the first command. It assumes
            // base.GenerateMessage created at least one command.
            ctrl.Commands[0].Argument = new List<CommandArgument>() { arg1, arg2 };
            return ctrl;
        }
    }
}
