namespace DALRIZO.Realtime.RTDataTransferSchema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtResponseSessionContentRecord", Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    public partial class SdtResponseSessionContentRecord : EntityBase<SdtResponseSessionContentRecord> {
        
        private string valueField;
        
        private int recordNumberField;
        
        private System.DateTime recordTimeField;
        
        private int errorStatusField;

		public SdtResponseSessionContentRecord()
		{
			this.errorStatusField = 0;
		}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
        public int RecordNumber {
            get {
                return this.recordNumberField;
            }
            set {
                this.recordNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
        public System.DateTime RecordTime {
            get {
                return this.recordTimeField;
            }
            set {
                this.recordTimeField = value;
            }
        }
        
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(0)]
		[System.Runtime.Serialization.DataMember]
		public int ErrorStatus {
			get {
				return this.errorStatusField;
			}
			set {
				this.errorStatusField = value;
			}
		}
    }
}
