using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System;
using System.Xml.Schema;
using System.CodeDom.Compiler;
using System.Xml;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTControlSchema
{
    /// <summary>
    /// Class that represents a protocol collector command.
    /// </summary>    
    [Serializable]
    [DataContract(Name = "Command", Namespace = "http://www.dalrizo.no/RTControlSchema")]
    [GeneratedCode("System.Xml", "4.0.30319.225")]
    [XmlType(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTControlSchema")]
    [XmlRoot(Namespace = "http://www.dalrizo.no/RTControlSchema", IsNullable = false)]
    [DesignerCategory("code")]
    public class Command : EntityBase<Command>
    {
        private List<CommandArgument> argumentField;

        private int idField;

        private string descrField;

        private bool noResponseField;

        public Command()
        {
            this.noResponseField = ((bool)(false));
        }

        /// <summary>
        /// Gets or sets the argument.
        /// </summary>
        /// <value>The argument.</value>
        [XmlElement("Argument", Order = 0)]
        [DataMember]
        public List<CommandArgument> Argument
        {
            get
            {
                return this.argumentField;
            }
            set
            {
                this.argumentField = value;
            }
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
        /// Gets or sets a value indicating whether this command does not respond.
        /// </summary>
        /// <remarks>
        /// Some commands (e.g. reset) may not respond with the expected response format. This parameter
        /// indicates that the command in fact do not respond at all, hence verification towards expected response format, 
		/// based on command id, will be skipped.
        /// </remarks>
        /// <value><c>true</c> if the command does not respond; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        [DefaultValue(false)]
        [DataMember]
        public bool NoResponse
        {
            get
            {
                return this.noResponseField;
            }
            set
            {
                this.noResponseField = value;
            }
        }
    }
}
