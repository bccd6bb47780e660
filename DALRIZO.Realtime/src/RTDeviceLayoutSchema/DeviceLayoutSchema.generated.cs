namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.Linq;
    using DALRIZO.Realtime.ClientInterface;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [DataContractAttribute(Name="Layout", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class Layout : EntityBase<Layout> {
        private HardwareLayout hardwareLayoutField;
        private System.DateTime timeField;
        private string idField;
        private string versionField;

        public override Layout DeepClone()
        {
            return new Layout
                       {
                           Time = Time,
                           ID = ID,
                           HardwareLayout =
                               HardwareLayout != null
                                   ? HardwareLayout.DeepClone()
                                   : null
                       };
        }

        public IEnumerable<string> FindComPortConflicts()
        {
            // Find all assigned com ports.
            List<string> comPorts = new List<String>();
            if (HardwareLayout != null)
            {
                comPorts.AddRange(HardwareLayout.GetAllAssignedComPorts());
            }

            // Find conflicts.
            List<string> alreadyUsedList = new List<string>();
            List<string> conflicts = new List<string>();
            foreach (string comPort in comPorts)
            {
                if (int.Parse(comPort) > 0)
                {
                    if (!alreadyUsedList.Contains(comPort))
                    {
                        alreadyUsedList.Add(comPort);
                    }
                    else if (!conflicts.Contains(comPort))
                    {
                        conflicts.Add(comPort);
                    }
                }
            }
            return conflicts;
        }

        public IEnumerable<ComPort> GetUnassignedComPorts(string includeThisPortNumber)
        {
            if (HardwareLayout == null ||
                HardwareLayout.ComPorts == null ||
                !HardwareLayout.ComPorts.Any())
            {
                return new List<ComPort>();
            }

            IEnumerable<string> assignedPorts = HardwareLayout.GetAllAssignedComPorts();

            return HardwareLayout.ComPorts
                                 .Where(x => x.PortNumber == includeThisPortNumber || !assignedPorts.Contains(x.PortNumber))
                                 .OrderBy(x => x.PortNumber);
        }

        public IEnumerable<string> GetUnassignedRoutingIDs(int includeThisNumber)
        {
            List<string> unassignedIds = new List<string>();

            if (HardwareLayout == null || HardwareLayout.Communication == null || HardwareLayout.Communication.RoutingPorts == null)
            {
                return unassignedIds;
            }

            List<int> assignedIds = HardwareLayout.Communication.RoutingPorts.Select(port => port.RoutingID).ToList();

            for (int curId = 0; curId < 16; curId++)
            {
                if (curId == includeThisNumber || !assignedIds.Contains(curId))
                {
                    unassignedIds.Add(curId.ToString());
                }
            }
            return unassignedIds;
        }

        public Layout() {
            this.versionField = "1";
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [DataMember]
        public HardwareLayout HardwareLayout {
            get {
                return this.hardwareLayoutField;
            }
            set {
                this.hardwareLayoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1")]
        [DataMember]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [DataContractAttribute(Name="HardwareLayout", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class HardwareLayout : EntityBase<HardwareLayout> {
        
        private Instrument instrumentField;
        
        private System.Collections.Generic.List<ComPort> comPortsField;
        
        private Serial serialField;
        
        private SensorGroupDefinition digitalField;
        
        private SensorGroupDefinition analogField;
        
        private SensorGroupDefinition sR10VR22Field;
        
        private Communication communicationField;

        public override HardwareLayout DeepClone()
        {
            return new HardwareLayout
                       {
                           Instrument = Instrument != null ? Instrument.DeepClone() : null,
                           ComPorts = ComPorts != null ? ComPorts.DeepClone().ToList<ComPort>() : null,
                           Analog = Analog != null ? Analog.DeepClone() : null,
                           Digital = Digital != null ? Digital.DeepClone() : null,
                           SR10VR22 = SR10VR22 != null ? SR10VR22.DeepClone() : null,
                           Serial = Serial != null ? Serial.DeepClone() : null,
                           Communication = Communication != null ? Communication.DeepClone() : null
                       };
        }

        internal IEnumerable<string> GetAllAssignedComPorts()
        {
            List<string> comPorts = new List<String>();
            if (Serial != null)
            {
                comPorts.AddRange(Serial.GetAllAssignedComPorts());
            }
            if (Communication != null)
            {
                comPorts.AddRange(Communication.GetAllAssignedComPorts());
            }
            return comPorts;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [DataMember]
        public Instrument Instrument {
            get {
                return this.instrumentField;
            }
            set {
                this.instrumentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ComPort", IsNullable=false)]
        [DataMember]
        public System.Collections.Generic.List<ComPort> ComPorts {
            get {
                return this.comPortsField;
            }
            set {
                this.comPortsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [DataMember]
        public Serial Serial {
            get {
                return this.serialField;
            }
            set {
                this.serialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [DataMember]
        public SensorGroupDefinition Digital {
            get {
                return this.digitalField;
            }
            set {
                this.digitalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [DataMember]
        public SensorGroupDefinition Analog {
            get {
                return this.analogField;
            }
            set {
                this.analogField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [DataMember]
        public SensorGroupDefinition SR10VR22 {
            get {
                return this.sR10VR22Field;
            }
            set {
                this.sR10VR22Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [DataMember]
        public Communication Communication {
            get {
                return this.communicationField;
            }
            set {
                this.communicationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [DataContractAttribute(Name="Instrument", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class Instrument : EntityBase<Instrument> {
        private string productNumberField;
        
        private string serialNumberField;
        
        private string productNameField;
        
        private System.Collections.Generic.List<Part> partsField;
        
        private LANSettings lANSettingsField;

        public Part FindPartByDescription(string description)
        {
            return Parts != null ? Parts.FirstOrDefault(part => part.Descr.ToLowerInvariant() == description.ToLowerInvariant()) : null;
        }

        public override Instrument DeepClone()
        {
            return new Instrument
                       {
                           ProductNumber = ProductNumber,
                           SerialNumber = SerialNumber,
                           ProductName = ProductName,
                           Parts = Parts.DeepClone(),
                           LANSettings = LANSettings != null ? LANSettings.DeepClone() : null
                       };
        }

        #region IPropertyValidateable Members

        public override ValidationResult Validate(string propertyName, object value)
        {
            if (propertyName == this.GetPropertyName(x => x.ProductNumber))
            {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.ProductName))
            {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.SerialNumber))
            {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            return base.Validate(propertyName, value);
        }

        #endregion

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [DataMember]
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
        [DataMember]
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [DataMember]
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Part", IsNullable=false)]
        [DataMember]
        public System.Collections.Generic.List<Part> Parts {
            get {
                return this.partsField;
            }
            set {
                this.partsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [DataMember]
        public LANSettings LANSettings {
            get {
                return this.lANSettingsField;
            }
            set {
                this.lANSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [DataContractAttribute(Name="Part", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class Part : EntityBase<Part> {
        private bool installedField;
        
        private bool installedFieldSpecified;
        
        private string productNumberField;
        
        private string serialNumberField;
        
        private string versionField;
        
        private string referenceField;
        
        private string descrField;
        
        public override Part DeepClone()
        {
            return new Part
                       {
                           Descr = Descr,
                           Installed = Installed,
                           InstalledSpecified = InstalledSpecified,
                           ProductNumber = ProductNumber,
                           SerialNumber = SerialNumber,
                           Reference = Reference,
                           Version = Version
                       };
        }

        #region IPropertyValidateable Members

        public override ValidationResult Validate(string propertyName, object value)
        {
            if (propertyName == this.GetPropertyName(x => x.ProductNumber))
            {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.Descr))
            {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.SerialNumber))
            {
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.Version))
            {
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);
            }
            if (propertyName == this.GetPropertyName(x => x.Reference))
            {
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);
            }
            return base.Validate(propertyName, value);
        }

        #endregion

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [DataMember]
        public bool Installed {
            get {
                return this.installedField;
            }
            set {
                this.installedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [DataMember]
        public bool InstalledSpecified {
            get {
                return this.installedFieldSpecified;
            }
            set {
                this.installedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [DataMember]
        public string ProductNumber {
            get {
                return this.productNumberField;
            }
            set {
                this.productNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [DataMember]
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
        [DataMember]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [DataMember]
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [DataContractAttribute(Name="LANSettings", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class LANSettings : EntityBase<LANSettings> {
        private bool enableChipField;
        
        private string productionMACField;
        
        private string customMACField;
        
        private bool useCustomMACField;
        
        private bool enableActivityLEDField;
        
        private bool enableStatusLEDField;
        
        private bool enableDMAField;
        
        private bool autoConfigField;
        
        private bool enableDHCPField;
        
        private string iPAddressField;
        
        private string subnetMaskField;
        
        private string defaultGatewayField;
        
        private string primaryDNSField;
        
        private string secondaryDNSField;
        
        private bool useZeroBroadcastField;
        
        private string defaultIPAddressField;

        public override LANSettings DeepClone()
        {
            return new LANSettings
                       {
                           EnableChip = EnableChip,
                           ProductionMAC = ProductionMAC,
                           CustomMAC = CustomMAC,
                           UseCustomMAC = UseCustomMAC,
                           EnableActivityLED = EnableActivityLED,
                           EnableStatusLED = EnableStatusLED,
                           EnableDMA = EnableDMA,
                           AutoConfig = AutoConfig,
                           EnableDHCP = EnableDHCP,
                           IPAddress = IPAddress,
                           SubnetMask = SubnetMask,
                           DefaultGateway = DefaultGateway,
                           PrimaryDNS = PrimaryDNS,
                           SecondaryDNS = SecondaryDNS,
                           UseZeroBroadcast = UseZeroBroadcast,
                           DefaultIPAddress = DefaultIPAddress
                       };
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [DataMember]
        public bool EnableChip {
            get {
                return this.enableChipField;
            }
            set {
                this.enableChipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [DataMember]
        public string ProductionMAC {
            get {
                return this.productionMACField;
            }
            set {
                this.productionMACField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [DataMember]
        public string CustomMAC {
            get {
                return this.customMACField;
            }
            set {
                this.customMACField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [DataMember]
        public bool UseCustomMAC {
            get {
                return this.useCustomMACField;
            }
            set {
                this.useCustomMACField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [DataMember]
        public bool EnableActivityLED {
            get {
                return this.enableActivityLEDField;
            }
            set {
                this.enableActivityLEDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [DataMember]
        public bool EnableStatusLED {
            get {
                return this.enableStatusLEDField;
            }
            set {
                this.enableStatusLEDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [DataMember]
        public bool EnableDMA {
            get {
                return this.enableDMAField;
            }
            set {
                this.enableDMAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [DataMember]
        public bool AutoConfig {
            get {
                return this.autoConfigField;
            }
            set {
                this.autoConfigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        [DataMember]
        public bool EnableDHCP {
            get {
                return this.enableDHCPField;
            }
            set {
                this.enableDHCPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        [DataMember]
        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        [DataMember]
        public string SubnetMask {
            get {
                return this.subnetMaskField;
            }
            set {
                this.subnetMaskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        [DataMember]
        public string DefaultGateway {
            get {
                return this.defaultGatewayField;
            }
            set {
                this.defaultGatewayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        [DataMember]
        public string PrimaryDNS {
            get {
                return this.primaryDNSField;
            }
            set {
                this.primaryDNSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        [DataMember]
        public string SecondaryDNS {
            get {
                return this.secondaryDNSField;
            }
            set {
                this.secondaryDNSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        [DataMember]
        public bool UseZeroBroadcast {
            get {
                return this.useZeroBroadcastField;
            }
            set {
                this.useZeroBroadcastField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        [DataMember]
        public string DefaultIPAddress {
            get {
                return this.defaultIPAddressField;
            }
            set {
                this.defaultIPAddressField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [DataContractAttribute(Name="ComPortType", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class ComPortType : EntityBase<ComPortType> {
        
        private string descrField;
        
        private int idField;

        public override string ToString()
        {
            return Descr;
        }

        public override ComPortType DeepClone()
        {
            return new ComPortType
                       {
                           ID = ID,
                           Descr = Descr
                       };
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [DataMember]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [DataContractAttribute(Name="ComPortMode", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class ComPortMode : EntityBase<ComPortMode> {
        
        private string descrField;
        
        private int idField;

        public override ComPortMode DeepClone()
        {
            return new ComPortMode
                       {
                           ID = ID,
                           Descr = Descr
                       };
        }

        public override string ToString()
        {
            return Descr;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
    }
}
