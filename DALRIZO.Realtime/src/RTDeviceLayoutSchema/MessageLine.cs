namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContract(Name="MessageLine", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class MessageLine : EntityBase<MessageLine> {
        
        private System.Collections.Generic.List<int> elementsField;
        
        private int indexField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false, ElementName="Element")]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<int> Elements {
            get {
                return this.elementsField;
            }
            set {
                this.elementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember()]
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }

        public override string ToString() {
            return (Index + 1).ToString();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override MessageLine DeepClone() {
            var result = new MessageLine {
                Elements = Elements != null ? Elements.DeepClone() : null,
                Index = Index,
            };

            return result;
        }        
    }
}
