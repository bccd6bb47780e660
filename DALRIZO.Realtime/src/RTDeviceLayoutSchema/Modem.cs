namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    using System;
    using DALRIZO.Realtime.ClientInterface;
    using DALRIZO.Realtime.ClientInterface.Utilities;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContract(Name="Modem", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class Modem : EntityBase<Modem> {
        private string productNumberField;
        
        private string productNameField;
        
        private string serialNumberField;
        
        private int modemTypeIDField;
        
        private string comPortField;
        
        private int comPortModeIDField;
        
        private int dataProtocolIDField;
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember()]
        public string ProductNumber {
            get {
                return this.productNumberField;
            }
            set {
                this.productNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMember()]
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMember()]
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMember()]
        public int ModemTypeID {
            get {
                return this.modemTypeIDField;
            }
            set {
                this.modemTypeIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.Runtime.Serialization.DataMember()]
        public int DataProtocolID {
            get {
                return this.dataProtocolIDField;
            }
            set {
                this.dataProtocolIDField = value;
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
            if (propertyName == this.GetPropertyName(x => x.ProductName)) {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.ProductNumber)) {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.SerialNumber)) {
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
        public override Modem DeepClone() {
            var result = new Modem {
                ID = ID,
                ProductName = ProductName,
                ProductNumber = ProductNumber,
                SerialNumber = SerialNumber,
                ComPort = this.ComPort,
                ComPortModeID = ComPortModeID,
                DataProtocolID = DataProtocolID,
                ModemTypeID = ModemTypeID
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
            return string.Format("{0} (COM{1})", ProductName, this.ComPort);
        }
    }
}
