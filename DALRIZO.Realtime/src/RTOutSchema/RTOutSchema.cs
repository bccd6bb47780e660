namespace DALRIZO.Realtime.RTOutSchema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContract(Name="Notification", Namespace="http://www.dalrizo.no/RTOutSchema")]
    public class Notification : EntityBase<Notification> {
        
        private string infoField;
        
        private int levelField;
        
        private bool levelFieldSpecified;
        
        private System.Collections.Generic.List<NotificationValue> notificationValuesField;
        
        private System.DateTime timeField;
        
        private int idField;
        
        private string descrField;

        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LevelSpecified {
            get {
                return this.levelFieldSpecified;
            }
            set {
                this.levelFieldSpecified = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("NotificationValue", IsNullable=false)]
        public System.Collections.Generic.List<NotificationValue> NotificationValues {
            get {
                return this.notificationValuesField;
            }
            set {
                this.notificationValuesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContract(Name="NotificationValue", Namespace="http://www.dalrizo.no/RTOutSchema")]
    public class NotificationValue : EntityBase<NotificationValue> {
        
        private int idField;
        
        private string typeField;
        
        private string descrField;
        
        private string valueField;

        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContract(Name="SensorInfo", Namespace="http://www.dalrizo.no/RTOutSchema")]
    public class SensorInfo : EntityBase<SensorInfo> {
        
        private int processingTimeField;
        
        private bool processingTimeFieldSpecified;
        
        private Parameters parametersField;
        
        private System.Collections.Generic.List<VersionInfo> versionInformationField;
        
        private ServiceInfo serviceInfoField;
        
        private string idField;
        
        private string serialNoField;
        
        private string prodNoField;
        
        private string prodNameField;
        
        private string descrField;
        
        private string adrField;
        
        private double protocolVerField;
        
        private bool protocolVerFieldSpecified;
        
        private bool isVirtualField;
        
        private bool isVirtualFieldSpecified;
        
        private string geoPositionField;
        
        private string verticalPositionField;
        
        private int nodeTypeIDField;
        
        private bool nodeTypeIDFieldSpecified;

        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ProcessingTime {
            get {
                return this.processingTimeField;
            }
            set {
                this.processingTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessingTimeSpecified {
            get {
                return this.processingTimeFieldSpecified;
            }
            set {
                this.processingTimeFieldSpecified = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Parameters Parameters {
            get {
                return this.parametersField;
            }
            set {
                this.parametersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("VersionInfo", IsNullable=false)]
        public System.Collections.Generic.List<VersionInfo> VersionInformation {
            get {
                return this.versionInformationField;
            }
            set {
                this.versionInformationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ServiceInfo ServiceInfo {
            get {
                return this.serviceInfoField;
            }
            set {
                this.serviceInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SerialNo {
            get {
                return this.serialNoField;
            }
            set {
                this.serialNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProdNo {
            get {
                return this.prodNoField;
            }
            set {
                this.prodNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProdName {
            get {
                return this.prodNameField;
            }
            set {
                this.prodNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Adr {
            get {
                return this.adrField;
            }
            set {
                this.adrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ProtocolVer {
            get {
                return this.protocolVerField;
            }
            set {
                this.protocolVerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtocolVerSpecified {
            get {
                return this.protocolVerFieldSpecified;
            }
            set {
                this.protocolVerFieldSpecified = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsVirtual {
            get {
                return this.isVirtualField;
            }
            set {
                this.isVirtualField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsVirtualSpecified {
            get {
                return this.isVirtualFieldSpecified;
            }
            set {
                this.isVirtualFieldSpecified = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GeoPosition {
            get {
                return this.geoPositionField;
            }
            set {
                this.geoPositionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VerticalPosition {
            get {
                return this.verticalPositionField;
            }
            set {
                this.verticalPositionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NodeTypeID {
            get {
                return this.nodeTypeIDField;
            }
            set {
                this.nodeTypeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NodeTypeIDSpecified {
            get {
                return this.nodeTypeIDFieldSpecified;
            }
            set {
                this.nodeTypeIDFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContract(Name="VersionInfo", Namespace="http://www.dalrizo.no/RTOutSchema")]
    public class VersionInfo : EntityBase<VersionInfo> {
        
        private string componentIDField;
        
        private string versionField;
        
        private string descrField;
        
        private int categoryIDField;
        
        private bool isPrimaryField;
        
        private bool isPrimaryFieldSpecified;

        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ComponentID {
            get {
                return this.componentIDField;
            }
            set {
                this.componentIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CategoryID {
            get {
                return this.categoryIDField;
            }
            set {
                this.categoryIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsPrimary {
            get {
                return this.isPrimaryField;
            }
            set {
                this.isPrimaryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPrimarySpecified {
            get {
                return this.isPrimaryFieldSpecified;
            }
            set {
                this.isPrimaryFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContract(Name="ServiceInfo", Namespace="http://www.dalrizo.no/RTOutSchema")]
    public class ServiceInfo : EntityBase<ServiceInfo> {
        
        private System.DateTime productionDateField;
        
        private bool productionDateFieldSpecified;
        
        private System.DateTime lastServiceField;
        
        private bool lastServiceFieldSpecified;
        
        private System.DateTime lastCalibrationField;
        
        private bool lastCalibrationFieldSpecified;
        
        private int calibrationIntervalField;
        
        private bool calibrationIntervalFieldSpecified;

        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime ProductionDate {
            get {
                return this.productionDateField;
            }
            set {
                this.productionDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProductionDateSpecified {
            get {
                return this.productionDateFieldSpecified;
            }
            set {
                this.productionDateFieldSpecified = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime LastService {
            get {
                return this.lastServiceField;
            }
            set {
                this.lastServiceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastServiceSpecified {
            get {
                return this.lastServiceFieldSpecified;
            }
            set {
                this.lastServiceFieldSpecified = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime LastCalibration {
            get {
                return this.lastCalibrationField;
            }
            set {
                this.lastCalibrationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastCalibrationSpecified {
            get {
                return this.lastCalibrationFieldSpecified;
            }
            set {
                this.lastCalibrationFieldSpecified = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int CalibrationInterval {
            get {
                return this.calibrationIntervalField;
            }
            set {
                this.calibrationIntervalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CalibrationIntervalSpecified {
            get {
                return this.calibrationIntervalFieldSpecified;
            }
            set {
                this.calibrationIntervalFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContract(Name="SensorDependency", Namespace="http://www.dalrizo.no/RTOutSchema")]
    public class SensorDependency : EntityBase<SensorDependency> {
        
        private string descrField;
        
        private System.Collections.Generic.List<string> sensorsField;
        
        private int idField;

        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SensorID", IsNullable=false)]
        public System.Collections.Generic.List<string> Sensors {
            get {
                return this.sensorsField;
            }
            set {
                this.sensorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContract(Name="ConnectionInterface", Namespace="http://www.dalrizo.no/RTOutSchema")]
    public class ConnectionInterface : EntityBase<ConnectionInterface> {
        
        private string descrField;
        
        private System.Collections.Generic.List<string> sensorsField;
        
        private int idField;

        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SensorID", IsNullable=false)]
        public System.Collections.Generic.List<string> Sensors {
            get {
                return this.sensorsField;
            }
            set {
                this.sensorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
