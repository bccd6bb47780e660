namespace DALRIZO.Realtime.RTDataTransferSchema
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDataTransferSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtCommand", Namespace = "http://www.dalrizo.no/RTDataTransferSchema")]
    public class SdtCommand : EntityBase<SdtCommand>
    {
        private System.DateTime timeField;
        
        private string accessField;
        
        private int commandField;
        
        private string descrField;
        
        private string arg1Field;
        
        private string arg2Field;
        
        private string arg3Field;
        
        private string arg4Field;
        
        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMember]
        public string Access
        {
            get
            {
                return this.accessField;
            }
            set
            {
                this.accessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMember]
        public int Command
        {
            get
            {
                return this.commandField;
            }
            set
            {
                this.commandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.Runtime.Serialization.DataMember]
        public string Arg1
        {
            get
            {
                return this.arg1Field;
            }
            set
            {
                this.arg1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.Runtime.Serialization.DataMember]
        public string Arg2
        {
            get
            {
                return this.arg2Field;
            }
            set
            {
                this.arg2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.Runtime.Serialization.DataMember]
        public string Arg3
        {
            get
            {
                return this.arg3Field;
            }
            set
            {
                this.arg3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [System.Runtime.Serialization.DataMember]
        public string Arg4
        {
            get
            {
                return this.arg4Field;
            }
            set
            {
                this.arg4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDataTransferSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtResponse", Namespace = "http://www.dalrizo.no/RTDataTransferSchema")]
    public class SdtResponse : EntityBase<SdtResponse>
    {
        private System.DateTime timeField;
        
        private bool successField;
        
        private string descrField;
        
        private System.Collections.Generic.List<SdtResponseSession> sessionsField;
        
        private SdtResponseSessionContent sessionContentField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Session", IsNullable=false)]
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<SdtResponseSession> Sessions
        {
            get
            {
                return this.sessionsField;
            }
            set
            {
                this.sessionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.Runtime.Serialization.DataMember]
        public SdtResponseSessionContent SessionContent
        {
            get
            {
                return this.sessionContentField;
            }
            set
            {
                this.sessionContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtResponseSession", Namespace = "http://www.dalrizo.no/RTDataTransferSchema")]
    public class SdtResponseSession : EntityBase<SdtResponseSession>
    {
        public SdtResponseSession() {
            this.isActiveField = false;
        }

        private string formatVersionField;
        
        private System.DateTime dateCreatedField;
        
        private System.Collections.Generic.List<SdtResponseSessionMetadataRecordInfo> metadataRecordsField;
        
        private int totalRecordsSizeField;
        
        private int firstRecordNumberField;
        
        private System.DateTime firstRecordTimeField;
        
        private int lastRecordNumberField;
        
        private System.DateTime lastRecordTimeField;
        
        private string idField;
        
        private bool isActiveField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
        public string FormatVersion
        {
            get
            {
                return this.formatVersionField;
            }
            set
            {
                this.formatVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMember]
        public System.DateTime DateCreated
        {
            get
            {
                return this.dateCreatedField;
            }
            set
            {
                this.dateCreatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MetadataRecordInfo", IsNullable=false)]
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<SdtResponseSessionMetadataRecordInfo> MetadataRecords
        {
            get
            {
                return this.metadataRecordsField;
            }
            set
            {
                this.metadataRecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMember]
        public int TotalRecordsSize
        {
            get
            {
                return this.totalRecordsSizeField;
            }
            set
            {
                this.totalRecordsSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.Runtime.Serialization.DataMember]
        public int FirstRecordNumber
        {
            get
            {
                return this.firstRecordNumberField;
            }
            set
            {
                this.firstRecordNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.Runtime.Serialization.DataMember]
        public System.DateTime FirstRecordTime
        {
            get
            {
                return this.firstRecordTimeField;
            }
            set
            {
                this.firstRecordTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.Runtime.Serialization.DataMember]
        public int LastRecordNumber
        {
            get
            {
                return this.lastRecordNumberField;
            }
            set
            {
                this.lastRecordNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [System.Runtime.Serialization.DataMember]
        public System.DateTime LastRecordTime
        {
            get
            {
                return this.lastRecordTimeField;
            }
            set
            {
                this.lastRecordTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Runtime.Serialization.DataMember]
        public bool IsActive
        {
            get
            {
                return this.isActiveField;
            }
            set
            {
                this.isActiveField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtResponseSessionMetadataRecordInfo", Namespace = "http://www.dalrizo.no/RTDataTransferSchema")]
    public class SdtResponseSessionMetadataRecordInfo : EntityBase<SdtResponseSessionMetadataRecordInfo>
    {
        private object descriptionField;
        
        private int idField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
        public object Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtResponseSessionContent", Namespace = "http://www.dalrizo.no/RTDataTransferSchema")]
    public class SdtResponseSessionContent : EntityBase<SdtResponseSessionContent>
    {
        public SdtResponseSessionContent() {
            this.isActiveField = false;
        }

        private string xmlDefinitionField;
        
        private string lookupTableField;
        
        private SdtResponseSessionContentMetadataRecords metadataRecordsField;
        
        private System.Collections.Generic.List<SdtResponseSessionContentRecord> recordsField;
        
        private string idField;
        
        private bool isActiveField;
 
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
        public string XmlDefinition
        {
            get
            {
                return this.xmlDefinitionField;
            }
            set
            {
                this.xmlDefinitionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMember]
        public string LookupTable
        {
            get
            {
                return this.lookupTableField;
            }
            set
            {
                this.lookupTableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMember]
        public SdtResponseSessionContentMetadataRecords MetadataRecords
        {
            get
            {
                return this.metadataRecordsField;
            }
            set
            {
                this.metadataRecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Record", IsNullable=false)]
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<SdtResponseSessionContentRecord> Records
        {
            get
            {
                return this.recordsField;
            }
            set
            {
                this.recordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Runtime.Serialization.DataMember]
        public bool IsActive
        {
            get
            {
                return this.isActiveField;
            }
            set
            {
                this.isActiveField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtResponseSessionContentMetadataRecords", Namespace = "http://www.dalrizo.no/RTDataTransferSchema")]
    public class SdtResponseSessionContentMetadataRecords : EntityBase<SdtResponseSessionContentMetadataRecords>
    {
        private SdtResponseSessionContentMetadataRecordsMetadataRecord metadataRecordField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
        public SdtResponseSessionContentMetadataRecordsMetadataRecord MetadataRecord
        {
            get
            {
                return this.metadataRecordField;
            }
            set
            {
                this.metadataRecordField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDataTransferSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SdtResponseSessionContentMetadataRecordsMetadataRecord", Namespace = "http://www.dalrizo.no/RTDataTransferSchema")]
    public class SdtResponseSessionContentMetadataRecordsMetadataRecord : EntityBase<SdtResponseSessionContentMetadataRecordsMetadataRecord>
    {
        private string valueField;
        
        private int idField;
        
        private string descriptionField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMember]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMember]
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
        [System.Runtime.Serialization.DataMember]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }
}
