namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    using DALRIZO.Realtime.ClientInterface;
    using DALRIZO.Realtime.ClientInterface.Utilities;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContract(Name="RoutingPort", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class RoutingPort : EntityBase<RoutingPort> {
        
        private string descrField;
        
        private string comPortField;
        
        private int comPortModeIDField;
        
        private int routingIDField;
        
        private string idField;
        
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
        public string ComPort {
            get {
                return this.comPortField;
            }
            set {
                this.comPortField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMember()]
        public int ComPortModeID {
            get {
                return this.comPortModeIDField;
            }
            set {
                this.comPortModeIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMember()]
        public int RoutingID {
            get {
                return this.routingIDField;
            }
            set {
                this.routingIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public override ValidationResult Validate(string propertyName, object value) {
            if (propertyName == this.GetPropertyName(x => x.Descr)) {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }

            return base.Validate(propertyName, value);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override RoutingPort DeepClone() {
            var result = new RoutingPort {
                ID = ID,
                Descr = Descr,
                ComPort = this.ComPort,
                ComPortModeID = ComPortModeID,
                RoutingID = RoutingID
            };

            return result;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString() {
            return Descr;
        }
    }
}
