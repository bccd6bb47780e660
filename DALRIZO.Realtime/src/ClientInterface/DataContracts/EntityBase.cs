/*
 * Base for the collector service data contracts; through IExtensibleDataObject, members unknown to
 * a contract are kept in ExtensionData during deserialization and can be written back out.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DALRIZO.Realtime.RTDataTransferSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    [Serializable]
    [DataContract(Name = "EntityBase", Namespace = "http://www.dalrizo.no/CollectorService")]
    public abstract class EntityBase : IExtensibleDataObject
    {
        /// <summary>
        /// Namespace URI of the collector service data contracts.
        /// </summary>
        public const string ServiceNamespace = Protocol.ServiceNamespace;

        /// <summary>
        /// NonSerialized keeps binary serialization, which the Serializable attribute enables, from
        /// carrying the extension data.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject m_ExtensionData;
        /// <summary>
        /// XmlIgnore keeps it out of XML serialization too, leaving it to the data contract
        /// serializer.
        /// </summary>
        [XmlIgnore]
        public ExtensionDataObject ExtensionData
        {
            get { return m_ExtensionData; }
            set { m_ExtensionData = value; }
        }
    }
}
