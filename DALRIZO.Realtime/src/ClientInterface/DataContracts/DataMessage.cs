/*
 * A data message that holds a Device only as XML text. The internal constructor serializes it with
 * device.Serialize, and Deserialize turns XmlData back into a Device through Serializer.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    using DALRIZO.Realtime.RTOutSchema;

    /// <summary>
    /// Data message that contains measurement data
    /// </summary>
    [Serializable]
    [DataContract(Name = "DataMessage", Namespace = "http://www.dalrizo.no/CollectorService")]
    public class DataMessage : Message
    {
        /// <summary>
        /// Only this string is a data member, so the Device object is not kept. Each Deserialize
        /// call parses the XML again.
        /// </summary>
        [DataMember]
        public string XmlData { get; private set; }

        internal DataMessage(Device device)
        {
            XmlData = device.Serialize();
        }

        public Device Deserialize()
        {
            return Serializer.Deserialize<Device>(XmlData);
        }
    }
}
