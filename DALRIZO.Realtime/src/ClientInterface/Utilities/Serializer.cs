using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    /// <summary>
    /// XML and binary serialization of the schema classes.
    /// </summary>
    public static class Serializer
    {
        private static readonly ConcurrentDictionary<Type, XmlSerializer> s_XmlSerializers = new ConcurrentDictionary<Type, XmlSerializer>();

        /// <summary>
        /// Serializes the object to XML text, with <paramref name="defaultNamespace"/> as the default xmlns.
        /// </summary>
        public static string Serialize(object instance, string defaultNamespace)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, defaultNamespace);
            using (var writer = new StringWriter())
            {
                GetXmlSerializer(instance.GetType()).Serialize(writer, instance, namespaces);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Deserializes XML text to an object of type <typeparamref name="T"/>.
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)GetXmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Serializes the object in the internal binary format.
        /// </summary>
        public static byte[] BinarySerialize(object instance)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserializes an object from the internal binary format.
        /// </summary>
        public static T BinaryDeserialize<T>(byte[] serializedObject)
        {
            using (var stream = new MemoryStream(serializedObject))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        private static XmlSerializer GetXmlSerializer(Type type)
        {
            return s_XmlSerializers.GetOrAdd(type, t => new XmlSerializer(t));
        }
    }
}
