using System.Collections.Generic;
using System.Xml.Serialization;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTDeviceLayoutSchema;
using System;
using System.Xml.Schema;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Xml;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTControlSchema
{
    /// <summary>
    /// Class that represents an protocol collector command.
    /// </summary>    
    [Serializable]
    [DataContract(Name = "Control", Namespace = "http://www.dalrizo.no/RTControlSchema")]
    [GeneratedCode("System.Xml", "4.0.30319.225")]
    [XmlType(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTControlSchema")]
    [XmlRoot(Namespace = "http://www.dalrizo.no/RTControlSchema", IsNullable = false)]
    [DesignerCategory("code")]
    public class Control : EntityBase<Control>
    {
        private string toField;

        private string fromField;

        private System.DateTime timeField;

        private System.Collections.Generic.List<Command> commandsField;

        private RTConfigSchema.Config configField;

        private Layout layoutField;

        private string idField;

        /// <summary>
        /// Gets or sets the destination.
        /// </summary>
        /// <value>The destination.</value>
        [XmlElement(Order = 0)]
        [DataMember]
        public string To
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the from.
        /// </summary>
        /// <value>From.</value>
        [XmlElement(Order = 1)]
        [DataMember]
        public string From
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        [XmlElement(Order = 2)]
        [DataMember]
        public DateTime Time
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

        /// <summary>
        /// Gets or sets the commands.
        /// </summary>
        /// <value>The commands.</value>
        [XmlArrayItem("Command", IsNullable = false)]
        [XmlArray(Order = 3)]
        [DataMember]
        public List<Command> Commands
        {
            get
            {
                return this.commandsField;
            }
            set
            {
                this.commandsField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the config.
        /// </summary>
        /// <value>The config.</value>
        [XmlElement(Namespace = "http://www.dalrizo.no/RTConfigSchema", Order = 4)]
        [DataMember]
        public RTConfigSchema.Config Config
        {
            get
            {
                return this.configField;
            }
            set
            {
                this.configField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the layout.
        /// </summary>
        /// <value>The layout.</value>
        [XmlElement(Namespace = "http://www.dalrizo.no/RTDeviceLayoutSchema", Order = 5)]
        [DataMember]
        public Layout Layout
        {
            get
            {
                return this.layoutField;
            }
            set
            {
                this.layoutField = value;
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [XmlAttribute]
        [DataMember]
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

}
