/*
 * Wraps a device's response to a set-layout command and exposes the layout id and layout
 * timestamp. The device is passed on to the base class. ParseReturnValues reads return value 0 as
 * a string and return value 1 as a DateTime.
 */
using System;
using System.Runtime.Serialization;
using Dalrizo = DALRIZO;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{

    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public sealed class SetSystemLayoutResponseMessage : ResponseMessage
    {
        [DataMember]
        public string LayoutId { get; private set; }

        [DataMember]
        public DateTime LayoutTimestamp { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="device"></param>
        internal SetSystemLayoutResponseMessage(Dalrizo.Realtime.RTOutSchema.Device device)
            : base(device)
        { }

        /// <summary>
        /// Overrides the base parsing hook; both properties keep their default values until it
        /// runs.
        /// </summary>
        protected override void ParseReturnValues()
        {
            LayoutId = ParseReturnValue<string>(0, "Layout ID");
            LayoutTimestamp = ParseReturnValue<DateTime>(1, "Layout Timestamp");
        }
    }
}
