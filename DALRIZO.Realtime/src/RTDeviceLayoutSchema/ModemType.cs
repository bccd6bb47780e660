namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContract(Name="ModemType", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class ModemType : EntityBase<ModemType> {
        
        private string descrField;
        
        private string infoField;
        
        private System.Collections.Generic.List<int> supportedProtocolsField;
        
        private string defaultProductNumberField;
        
        private int idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMember()]
        public string Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DataProtocolID", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<int> SupportedProtocols {
            get {
                return this.supportedProtocolsField;
            }
            set {
                this.supportedProtocolsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMember()]
        public string DefaultProductNumber {
            get {
                return this.defaultProductNumberField;
            }
            set {
                this.defaultProductNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override ModemType DeepClone() {
            var result = new ModemType {
                ID = ID,
                Descr = Descr,
                DefaultProductNumber = DefaultProductNumber,
                Info = Info,
                SupportedProtocols = SupportedProtocols != null ? SupportedProtocols.DeepClone() : null
            };

            return result;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            return Descr;
        }
    }
}
