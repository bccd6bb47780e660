/*
 * Gives config schema entities a shared base: each subclass supplies its own deep copy, unknown
 * data-contract members are carried in ExtensionData, and XML or byte conversion is handed to
 * Serializer, with instance methods passing this and static ones taking a T.
 */
namespace DALRIZO.Realtime.RTConfigSchema
{
    using System;
    using System.Xml.Serialization;
    using DALRIZO.Realtime.ClientInterface;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    using System.Runtime.Serialization;

    [Serializable]
    public abstract class EntityBase<T> : IExtensibleDataObject, IDeepCloneable<T>
    {
        /// <summary>
        /// NonSerialized skips this in binary formatting; XmlIgnore on the property keeps it out of
        /// XML.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject m_ExtensionData;

        public abstract T DeepClone();

        [XmlIgnore]
        public ExtensionDataObject ExtensionData
        {
            get { return m_ExtensionData; }
            set { m_ExtensionData = value; }
        }

        public string Serialize()
        {
            // Must use the same namespace string as the static overload below.
            return Serializer.Serialize(this, "http://www.dalrizo.no/RTConfigSchema");
        }

        public static string Serialize(T instance)
        {
            return Serializer.Serialize(instance, "http://www.dalrizo.no/RTConfigSchema");
        }

        public static T Deserialize(string xml)
        {
            return Serializer.Deserialize<T>(xml);
        }

        public byte[] BinarySerialize()
        {
            return Serializer.BinarySerialize(this);
        }

        public static T BinaryDeserialize(byte[] serializedObject)
        {
            return Serializer.BinaryDeserialize<T>(serializedObject);
        }
    }
}
