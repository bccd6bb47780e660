using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.RTControlSchema
{   
    /// <summary>
    /// Class that represents an entity base.
    /// </summary>
    [DataContract(Name = "EntityBase", Namespace = "http://www.dalrizo.no/RTControlSchema")]
    [Serializable]
    public abstract class EntityBase<T> : IExtensibleDataObject
    {    
        /// <summary>
        /// The extension data.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extension;

        /// <summary>
        /// Gets or sets the extension data.
        /// </summary>
        /// <value>The extension data.</value>
        [XmlIgnore]        
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extension;
            }
            set
            {
                this.extension = value;
            }
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>String containing the serialized XML data.</returns>
        public string Serialize()
        {
            // Serializes the runtime type of this instance under the control schema namespace.
            return Serializer.Serialize(this, "http://www.dalrizo.no/RTControlSchema");
        }

        /// <summary>
        /// Serializes the specified instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns>Returns serialization of the instance.</returns>
        public static string Serialize(T instance)
        {
            // Static counterpart for callers that hold a T and no base reference.
            return Serializer.Serialize(instance, "http://www.dalrizo.no/RTControlSchema");
        }

        /// <summary>
        /// Deserializes serialized XML data from the inputted string.
        /// </summary>
        /// <param name="xml">The xml string to serialize from.</param>
        /// <returns>Returns the serialized type T data.</returns>
        public static T Deserialize(string xml)
        {
            return Serializer.Deserialize<T>(xml);
        }

        /// <summary>
        /// Serializes this instance using binary serialization.
        /// </summary>
        /// <returns>Returns the serialized data.</returns>
        public byte[] BinarySerialize()
        {
            return Serializer.BinarySerialize(this);
        }

        /// <summary>
        /// Deserializes the specified binary serialized data.
        /// </summary>
        /// <param name="serializedObject">The serialized object. The serialized object must be serialized using
        /// the Serialize method on the Serializer.</param>
        /// <returns>Returns the serialized data.</returns>
        public static T BinaryDeserialize(byte[] serializedObject)
        {
            // Input has to come from BinarySerialize; the result is cast to T.
            return Serializer.BinaryDeserialize<T>(serializedObject);
        }

    }
}
