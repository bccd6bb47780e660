/*
 * Builds the control message that starts group recorders on a device. The constructor creates
 * GroupIndexes and RecordingIntervals empty, and their setters are private, so callers add items
 * to the lists. GenerateMessage turns each list into an array argument with GetArray: indexes as
 * VT_I4 elements at position 0 and intervals as VT_R4 elements at position 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RtControlSchema = DALRIZO.Realtime.RTControlSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class StartGroupRecorderControlMessage : ControlMessage
    {
        [DataMember]
        public List<int> GroupIndexes { get; private set; }

        [DataMember]
        public List<double> RecordingIntervals { get; private set; }

        public StartGroupRecorderControlMessage()
        {
            CommandId = ECommandType.StartGroupRecorder;
            Description = "Start Group Recorder";
            ExpectedProcessingTime = 15000; // milliseconds

            GroupIndexes = new List<int>();
            RecordingIntervals = new List<double>();
        }

        public override RtControlSchema.Control GenerateMessage()
        {
            var message = base.GenerateMessage();
            var argGroup = new RtControlSchema.CommandArgument(0, "VT_ARRAY|VT_I4", GetArray(GroupIndexes), "Group Indexes");
            var argInterval = new RtControlSchema.CommandArgument(1, "VT_ARRAY|VT_R4", GetArray(RecordingIntervals), "Recording Intervals");
            // Both arguments replace the first command's argument list; the lists are sent as
            // given, and nothing here checks that they have the same length.
            message.Commands[0].Argument = new List<RtControlSchema.CommandArgument> { argGroup, argInterval };

            return message;
        }
    }
}
