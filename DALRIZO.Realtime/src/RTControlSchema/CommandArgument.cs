using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System;
using System.Xml.Schema;
using System.ComponentModel;
using System.Xml;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTControlSchema
{
    /// <summary>
    /// Class that represents a protocol collector command argument.
    /// </summary>    
    [Serializable]
    [DataContract(Name = "CommandArgument", Namespace = "http://www.dalrizo.no/RTControlSchema")]
    [GeneratedCode("System.Xml", "4.0.30319.225")]
    [XmlType(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTControlSchema")]
    [DesignerCategory("code")]
    public class CommandArgument : EntityBase<CommandArgument>
    {
        private int idField;

        private string typeField;

        private string descrField;

        private string valueField;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandArgument"/> class.
        /// </summary>
        public CommandArgument()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandArgument"/> class.
        /// </summary>
        /// <param name="id">The argument id.</param>
        /// <param name="type">The datatype.</param>
        /// <param name="value">The value.</param>
        /// <param name="descr">The description.</param>
        public CommandArgument(int id, string type, string value, string descr)
        {
            ID = id;
            Type = type;
            Value = value;
            Descr = descr;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [XmlAttribute]
        [DataMember]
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

        /// <summary>
        /// Gets or sets the datatype.
        /// </summary>
        /// <value>Datatype.</value>
        [XmlAttribute]
        [DataMember]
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

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>Description.</value>
        [XmlAttribute]
        [DataMember]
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

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>Value.</value>
        [XmlText]
        [DataMember]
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
