using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    /// <summary>
    /// A message which represents a response to <see cref="StopGroupRecorderControlMessage"/>.
    /// </summary>
    [DataContract(Namespace = Constants.DefaultWcfNamespace)]
    [Serializable]
    public class StopGroupRecorderResponseMessage : ResponseMessage
    {
        /// <summary>
        /// The status of the recorder after the instruction was issued.
        /// </summary>
        [DataMember] 
        public ERecorderStatus RecorderStatus { get; private set; }

        /// <summary>
        /// A list of the start times of each group.
        /// </summary>
        [DataMember] 
        public List<DateTime> GroupStartTimes { get; private set; }

        /// <summary>
        /// A list of the status codes of each group after the recorder was stopped.
        /// </summary>
        [DataMember] 
        public List<ERecorderGroupStatus> GroupStatuses { get; private set; }

        /// <summary>
        /// Only created internally from a device response, so the setters stay private and the
        /// values come from ParseReturnValues.
        /// </summary>
        internal StopGroupRecorderResponseMessage(RTOutSchema.Device device)
            : base(device)
        {
        }

        /// <summary>
        /// Parses return values before the response message is set.
        /// </summary>
        protected override void ParseReturnValues()
        {
            // The first argument is the position of the return value in the response, not the
            // order of assignment. Start times sit at position 2 and statuses at position 1.
            RecorderStatus = ParseReturnValue<ERecorderStatus>(0, "Recorder Status");
            GroupStartTimes = ParseReturnValueList<DateTime>(2, "Group Start Times");
            GroupStatuses = ParseReturnValueList<ERecorderGroupStatus>(1, "Group Statuses");
        }
    }
}
