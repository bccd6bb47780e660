namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContract(Name="PredefinedFormat", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class PredefinedFormat : SerialDataFormat {
        
        private int numberOfChannelsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember()]
        public int NumberOfChannels {
            get {
                return this.numberOfChannelsField;
            }
            set {
                this.numberOfChannelsField = value;
            }
        }

        public override string ToString() {
            return this.Descr;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override SerialDataFormat DeepClone() {
            var result = new PredefinedFormat();
            DeepClone(result);
            return result;
        }

        protected override void DeepClone(SerialDataFormat clone) {
            base.DeepClone(clone);
            ((PredefinedFormat)clone).NumberOfChannels = NumberOfChannels;
        }
    }
}
