using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTHardwareTestSchema
{
    /// <summary>
    /// Base functionality for all schema types
    /// </summary>
    /// <remarks>
    /// This class abstracts IExtensibleDataObject implementation from derived types, and adds
    /// support for serialization and deserialization.
    /// </remarks>
    /// <typeparam name="T">The type this class will be the base for.</typeparam>
    [Serializable]
    public abstract class EntityBase<T> : IExtensibleDataObject
    {
        #region IExtensibleDataObject Members

        /// <summary>
        /// Marker used by the serialization engine for forward-compatible serialization.
        /// </summary>
        /// <remarks>
        /// See http://msdn.microsoft.com/en-us/library/ms731083.aspx for details.
        /// </remarks>
        [NonSerialized]
        private ExtensionDataObject m_ExtensionData;

        /// <summary>
        /// Gets or sets the marker used by the serialization engine for forward-compatible serialization.
        /// </summary>
        /// <value>The marker to support forward-compatible serialization.</value>
        [XmlIgnore]
        public ExtensionDataObject ExtensionData
        {
            get { return m_ExtensionData; }
            set { m_ExtensionData = value; }
        }

        #endregion IExtensibleDataObject Members

        #region Serialization

        /// <summary>
        /// Serializes this instance to and XML document.
        /// </summary>
        /// <returns>Returns this instance encoded as a string XML document.</returns>
        public string Serialize()
        {
            return ClientInterface.Utilities.Serializer.Serialize(this, "http://www.dalrizo.no/RTHardwareTestSchema");
        }

        /// <summary>
        /// Serializes a specified instance to and XML document.
        /// </summary>
        /// <param name="instance">The instance to serialize into an  XML document.</param>
        /// <returns>Returns an instance encoded as a string XML document.</returns>
        public static string Serialize(T instance)
        {
            return ClientInterface.Utilities.Serializer.Serialize(instance, "http://www.dalrizo.no/RTHardwareTestSchema");
        }

        /// <summary>
        /// Deserializes the specified XML into an instance of this type.
        /// </summary>
        /// <param name="xml">A string XML representation of an instance.</param>
        /// <returns>Returns an instance of T class if the string is a valid XML document, otherwise, null.</returns>
        public static T Deserialize(string xml)
        {
            return ClientInterface.Utilities.Serializer.Deserialize<T>(xml);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>Returns this instance encoded as a byte array.</returns>
        public byte[] BinarySerialize()
        {
            return ClientInterface.Utilities.Serializer.BinarySerialize(this);
        }

        /// <summary>
        /// Deserializes the specified serialized object into an instance of this type.
        /// </summary>
        /// <param name="serializedObject">An instance encoded as a byte array.</param>
        /// <returns>Returns an instance of the T class if the byte array is valid, otherwise, null.</returns>
        public static T BinaryDeserialize(byte[] serializedObject)
        {
            return ClientInterface.Utilities.Serializer.BinaryDeserialize<T>(serializedObject);
        }

        #endregion Serialization
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTHardwareTestSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", IsNullable = false)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", Name = "TestRequest")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TestRequest : EntityBase<TestRequest>
    {

        private System.DateTime timeField;

        private int testIDField;

        private System.Collections.Generic.List<Argument> argumentsField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TestID
        {
            get
            {
                return this.testIDField;
            }
            set
            {
                this.testIDField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Argument", IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Argument> Arguments
        {
            get
            {
                return this.argumentsField;
            }
            set
            {
                this.argumentsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTHardwareTestSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", IsNullable = false)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", Name = "Argument")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Argument : EntityBase<Argument>
    {

        private int idField;

        private string typeField;

        private string descrField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr
        {
            get
            {
                return this.descrField;
            }
            set
            {
                this.descrField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTHardwareTestSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", IsNullable = false)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", Name = "TestResponse")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TestResponse : EntityBase<TestResponse>
    {

        private System.DateTime timeField;

        private bool successField;

        private string infoField;

        private System.Collections.Generic.List<ReturnValue> returnValuesField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Success
        {
            get
            {
                return this.successField;
            }
            set
            {
                this.successField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Info
        {
            get
            {
                return this.infoField;
            }
            set
            {
                this.infoField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ReturnValue", IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ReturnValue> ReturnValues
        {
            get
            {
                return this.returnValuesField;
            }
            set
            {
                this.returnValuesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string FindReturnValue(int returnValueId)
        {
            if (this.ReturnValues == null)
            {
                throw new InvalidOperationException("No return values exist.");
            }

            return this.ReturnValues.First(val => val.ID == returnValueId).Value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTHardwareTestSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", IsNullable = false)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.dalrizo.no/RTHardwareTestSchema", Name = "ReturnValue")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReturnValue : EntityBase<ReturnValue>
    {

        private int idField;

        private string typeField;

        private string descrField;

        private string infoField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr
        {
            get
            {
                return this.descrField;
            }
            set
            {
                this.descrField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Info
        {
            get
            {
                return this.infoField;
            }
            set
            {
                this.infoField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
