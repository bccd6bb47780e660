using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.RTFileTransferSchema
{
  using System;
  using System.Runtime.Serialization;
  using System.Xml.Serialization;

  /// <summary>
  /// Exposes methods to serialize and deserialize objects of type RTFileTransferSchema.
  /// </summary>
  [Serializable]
  public abstract class EntityBase<T> : IExtensibleDataObject
  {
    /// <summary>
    /// The extension data is excluded from binary serialization, so members unknown to this type
    /// survive only data contract round trips, not BinarySerialize.
    /// </summary>
    [NonSerialized]
    private ExtensionDataObject m_ExtensionData;

    [XmlIgnore]
    public ExtensionDataObject ExtensionData ///< Forward compatibility code.
    {
      get
      {
        return m_ExtensionData;
      }
      set
      {
        m_ExtensionData = value;
      }
    }

    /// <summary>
    /// Serializes this object, i.e. converts it to a string.
    /// </summary>
    /// <returns>The serialized object as string.</returns>
    public string Serialize()
    {
      // Every entity of this schema serializes under the same namespace, so the namespace string
      // must match the one in the XmlType and DataContract attributes of the derived types.
      return Serializer.Serialize(this, "http://www.dalrizo.no/RTFileTransferSchema");
    }

    /// <summary>
    /// Serializes the given object, i.e. converts it to a string.
    /// </summary>
    /// <param name="instance">The object to serialize.</param>
    /// <returns>The serialized object as string.</returns>
    public static string Serialize(T instance)
    {
      return Serializer.Serialize(instance, "http://www.dalrizo.no/RTFileTransferSchema");
    }

    /// <summary>
    /// Deserializes an object, i.e. creates it from an xml-serialized string.
    /// </summary>
    /// <param name="xml">String containing xml data.</param>
    /// <returns>The deserialized object.</returns>
    public static T Deserialize(string xml)
    {
      // The result is typed as T rather than the runtime type of the caller, so derived types must
      // pass themselves as T.
      return Serializer.Deserialize<T>(xml);
    }

    /// <summary>
    /// Serializes this object to a byte array.
    /// </summary>
    /// <returns>The serialized object.</returns>
    public byte[] BinarySerialize()
    {
      // Binary serialization requires the derived type to carry the Serializable attribute.
      return Serializer.BinarySerialize(this);
    }

    /// <summary>
    /// Deserializes an object from a byte array.
    /// </summary>
    /// <param name="serializedObject">The serialized object.</param>
    /// <returns>The deserialized object.</returns>
    public static T BinaryDeserialize(byte[] serializedObject)
    {
      return Serializer.BinaryDeserialize<T>(serializedObject);
    }
  }
}
