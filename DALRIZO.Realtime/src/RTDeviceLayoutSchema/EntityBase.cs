using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DALRIZO.Realtime.ClientInterface;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.RTDeviceLayoutSchema
{
    /// <summary>
    ///     Abstract base class for all entities.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public abstract class EntityBase<T> : IDeepCloneable<T>, IPropertyValidateable, IExtensibleDataObject
    {
        /// <summary>
        ///     Performs a deep clone of the entity.
        /// </summary>
        /// <returns>A deep copy of the type.</returns>
        public abstract T DeepClone();

        /// <summary>
        /// Extension data keeps unknown data-contract members across round trips; XmlSerializer
        /// ignores it.
        /// </summary>
        [XmlIgnore]
        public ExtensionDataObject ExtensionData
        {
            get { return m_ExtensionData; }
            set { m_ExtensionData = value; }
        }

        /// <summary>
        /// The field is left out of binary serialization, so binary copies lose unknown members.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject m_ExtensionData;

        /// <summary>
        ///     Serializes the instance to XML.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // The layout schema namespace is given here; instances serialized with another
            // namespace will not match on deserialize.
            return Serializer.Serialize(this, "http://www.dalrizo.no/RTDeviceLayoutSchema");
        }

        /// <summary>
        ///     Serializes an instance to XML.
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static string Serialize(T instance)
        {
            return Serializer.Serialize(instance, "http://www.dalrizo.no/RTDeviceLayoutSchema");
        }

        /// <summary>
        ///     Deserializes an instance from XML.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static T Deserialize(string xml)
        {
            return Serializer.Deserialize<T>(xml);
        }

        /// <summary>
        ///     Binary serializes the instance to an array of bytes.
        /// </summary>
        /// <returns></returns>
        public byte[] BinarySerialize()
        {
            // Binary serialization depends on every entity being marked Serializable, as the
            // schema classes are.
            return Serializer.BinarySerialize(this);
        }

        /// <summary>
        ///     Deserializes an instance of the type from a binary representation.
        /// </summary>
        /// <param name="serializedObject"></param>
        /// <returns></returns>
        public static T BinaryDeserialize(byte[] serializedObject)
        {
            return Serializer.BinaryDeserialize<T>(serializedObject);
        }

        /// <summary>
        ///     Validates a change in the property and value.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual ValidationResult Validate(string propertyName, object value)
        {
            // Subclasses handle their own properties and fall back here; a property without rules
            // passes.
            return new ValidationResult(true);
        }
    }
}
