using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

using DALRIZO.Realtime.RTControlSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    /// <summary>
    /// Issues a command to set the system layout <br/>
    /// <b>NOTE:</b> this causes the sensors to be restarted
    /// </summary>
    [DataContract(Namespace = Constants.DefaultWcfNamespace)]
    [Serializable]
    public class SetSystemLayoutControlMessage : ControlMessage
    {
        /// <summary>
        /// Sets the password required for installer level access
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Causes the collector to reset and restart the DALRIZO.Realtime.Instrument data collection process if the new layout
        /// is not equal to the old layout
        /// </summary>
        [DataMember]
        public bool AutomaticRestart { get; set; }

        /// <summary>
        /// Serialized representation of the <see cref="DALRIZO.Realtime.RTDeviceLayoutSchema.Layout"/> 
        /// that should be sent to the Collector
        /// </summary>
        [DataMember]
        public string Layout { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SetSystemLayoutControlMessage()
        {
            CommandId = ECommandType.SetSystemLayout;
            Description = "SetSystemLayout";
            // The collector needs longer than usual because applying a layout restarts the
            // sensors.
            ExpectedProcessingTime = 30000;
            // An empty password rather than null, so the VT_BSTR argument below always carries a
            // string.
            Password = String.Empty;
        }

        /// <summary>
        /// Generates the actual message for the control message
        /// </summary>
        public override Control GenerateMessage()
        {
            Control ctrl = base.GenerateMessage();

            CommandArgument p1 = new CommandArgument(0, "VT_BSTR", Password, "Password");
            // Boolean.ToString gives "True" or "False". Lower-casing sends "true" or "false" as
            // the VT_BOOL text.
            CommandArgument p2 = new CommandArgument(1, "VT_BOOL", AutomaticRestart.ToString().ToLowerInvariant(), "Auto Restart");

            // Replaces any arguments on the first command created by the base message. Argument
            // positions 0 and 1 must match what the collector expects.
            ctrl.Commands[0].Argument = new List<CommandArgument> { p1, p2 };

            // When Layout is null, the Layout element of the control stays as the base message
            // left it.
            if (Layout != null)
            {
                ctrl.Layout = RTDeviceLayoutSchema.EntityBase<RTDeviceLayoutSchema.Layout>.Deserialize(Layout);
            }

            return ctrl;
        }
    }
}
