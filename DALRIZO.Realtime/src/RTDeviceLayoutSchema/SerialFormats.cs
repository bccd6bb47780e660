using System;
using System.Collections.Generic;
using System.Linq;
using DALRIZO.Realtime.ClientInterface;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ComPort", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ComPort : EntityBase<ComPort> {
        
        private string infoField;
        
        private System.Collections.Generic.List<ComPortMode> modesField;
        
        private string portNumberField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Mode", IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ComPortMode> Modes {
            get {
                return this.modesField;
            }
            set {
                this.modesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortNumber {
            get {
                return this.portNumberField;
            }
            set {
                this.portNumberField = value;
            }
        }


        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Descr
        {
            get
            {
                int number;
                string str = String.Empty;
                if (int.TryParse(PortNumber, out number))
                    if (number > 0)
                        str = string.Format("COM{0} - ", number);
                return str + Info;
            }
        }

        public override string ToString()
        {
            return Descr;
        }

        public override ComPort DeepClone()
        {

            return new ComPort()
                       {
                           PortNumber = PortNumber,
                           Modes  = Modes.DeepClone(),
                           Info = Info
                       };
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SerialSensor", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerialSensor : Sensor {

        private string comPortField;

        private int comPortModeIDField;

        private int formatTypeIDField;

        private string formatIDField;

        private string formatVersionCodeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ComPort {
            get {
                return this.comPortField;
            }
            set {
                this.comPortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ComPortModeID {
            get {
                return this.comPortModeIDField;
            }
            set {
                this.comPortModeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FormatTypeID {
            get {
                return this.formatTypeIDField;
            }
            set {
                this.formatTypeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FormatID {
            get {
                return this.formatIDField;
            }
            set {
                this.formatIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FormatVersionCode {
            get {
                return this.formatVersionCodeField;
            }
            set {
                this.formatVersionCodeField = value;
            }
        }


		public override Sensor DeepClone()
		{
			var sensor = new SerialSensor();
			DeepClone(sensor);
			return sensor;
		}

        public override ValidationResult Validate(string propertyName, object value)
		{
            if (propertyName == this.GetPropertyName(x => x.ComPort)) 
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);

            if (propertyName == this.GetPropertyName(x => x.FormatID))
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);

            if (propertyName == this.GetPropertyName(x => x.FormatVersionCode))
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);

            return base.Validate(propertyName, value);
		}

		protected override void DeepClone(Sensor clone)
		{
			base.DeepClone(clone);
			var serialSensor = (SerialSensor)clone;
			serialSensor.ComPort = ComPort;
			serialSensor.ComPortModeID = ComPortModeID;
			serialSensor.FormatTypeID = FormatTypeID;
			serialSensor.FormatID = FormatID;
			serialSensor.FormatVersionCode = FormatVersionCode;
		}

    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="Sensor", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Sensor : EntityBase<Sensor> {
        
        [System.NonSerialized]
        private string m_GuidId = Guid.NewGuid().ToString();

        private string productNumberField;
        
        private string productNameField;
        
        private string serialNumberField;
        
        private int nodeTypeIDField;
        
        private int sensorTypeIDField;
        
        private bool sensorTypeIDFieldSpecified;
        
        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductNumber {
            get {
                return this.productNumberField;
            }
            set {
                this.productNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NodeTypeID {
            get {
                return this.nodeTypeIDField;
            }
            set {
                this.nodeTypeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SensorTypeID {
            get {
                return this.sensorTypeIDField;
            }
            set {
                this.sensorTypeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SensorTypeIDSpecified {
            get {
                return this.sensorTypeIDFieldSpecified;
            }
            set {
                this.sensorTypeIDFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string GuidId
        {
            get { return m_GuidId; }
            internal set { m_GuidId = value; }
        }


        public override string ToString()
        {
            return ProductName + " " + ID;
        }


        public override Sensor DeepClone()
        {
            var sensor = new Sensor();
            DeepClone(sensor);
            return sensor;
        }

        public override ValidationResult Validate(string propertyName, object value)
        {
            if (propertyName == this.GetPropertyName(x => x.ID))
                return new StringSchemaValidator(false, 1, 200, true, Protocol.InvalidChars).Test(value);

            if (propertyName == this.GetPropertyName(x => x.ProductNumber))
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);

            if (propertyName == this.GetPropertyName(x => x.ProductName))
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);

            if (propertyName == this.GetPropertyName(x => x.SerialNumber))
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);

            if (propertyName == this.GetPropertyName(x => x.NodeTypeID))
                return new EnumerationSchemaValidator(typeof(ENodeType), false).Test(value);

            return base.Validate(propertyName, value);
        }

        protected virtual void DeepClone(Sensor clone)
        {
            clone.GuidId = this.GuidId;
            clone.ID = ID;
            clone.ProductNumber = ProductNumber;  
            clone.ProductName = ProductName;
            clone.SerialNumber = SerialNumber;
            clone.NodeTypeID = NodeTypeID;
            clone.SensorTypeIDSpecified = SensorTypeIDSpecified;
            clone.SensorTypeID = SensorTypeID;
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChannelType", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChannelType : EntityBase<ChannelType> {
        
        private string descrField;
        
        private int idField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }


        public override string ToString()
        {
            return Descr;
        }

        public override ChannelType DeepClone()
        {

            return new ChannelType()
            {
                ID = ID,
                Descr = Descr
            };
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="Channel", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Channel : EntityBase<Channel> {
        
        private string sensorIDField;
        
        private string paramNameField;
        
        private string unitField;
        
        private bool rawValueField;
        
        private bool rawValueFieldSpecified;
        
        private string rangeMinField;
        
        private string rangeMaxField;
        
        private string typeField;
        
        private string formatField;
        
        private int channelTypeIDField;
        
        private bool channelTypeIDFieldSpecified;
        
        private int channelNumberField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SensorID {
            get {
                return this.sensorIDField;
            }
            set {
                this.sensorIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParamName {
            get {
                return this.paramNameField;
            }
            set {
                this.paramNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RawValue {
            get {
                return this.rawValueField;
            }
            set {
                this.rawValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RawValueSpecified {
            get {
                return this.rawValueFieldSpecified;
            }
            set {
                this.rawValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RangeMin {
            get {
                return this.rangeMinField;
            }
            set {
                this.rangeMinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RangeMax {
            get {
                return this.rangeMaxField;
            }
            set {
                this.rangeMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ChannelTypeID {
            get {
                return this.channelTypeIDField;
            }
            set {
                this.channelTypeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ChannelTypeIDSpecified {
            get {
                return this.channelTypeIDFieldSpecified;
            }
            set {
                this.channelTypeIDFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ChannelNumber {
            get {
                return this.channelNumberField;
            }
            set {
                this.channelNumberField = value;
            }
        }

        public override Channel DeepClone()
        {
            return new Channel()
                       {
                           ChannelNumber = ChannelNumber,
                           ChannelTypeID = ChannelTypeID,
                           ChannelTypeIDSpecified = ChannelTypeIDSpecified,
                           SensorID = SensorID,
                           ParamName = ParamName,
                           Unit = Unit,
                           RawValue = RawValue,
                           RawValueSpecified = RawValueSpecified,
                           RangeMax = RangeMax,
                           RangeMin = RangeMin, 
                           Type = Type,
                           Format = Format
                       };
        }

        public override ValidationResult Validate(string propertyName, object value)
        {
            if (propertyName == this.GetPropertyName(x => x.ParamName))
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            if (propertyName == this.GetPropertyName(x => x.Unit))
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);
            if (propertyName == this.GetPropertyName(x => x.RangeMin))
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);
            if (propertyName == this.GetPropertyName(x => x.RangeMax))
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);
            if (propertyName == this.GetPropertyName(x => x.Format))
                return new StringSchemaValidator(true, 0, 100, true, Protocol.InvalidChars).Test(value);
            return base.Validate(propertyName, value);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="Serial", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Serial : EntityBase<Serial> {
        
        private System.Collections.Generic.List<CustomFormat> customFormatsField;
        
        private System.Collections.Generic.List<PredefinedFormat> predefinedFormatsField;
        
        private System.Collections.Generic.List<SerialSensor> sensorsField;
        
        private System.Collections.Generic.List<Channel> channelsField;
        
        private System.Collections.Generic.List<SensorType> sensorTypesField;

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CustomFormat", IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<CustomFormat> CustomFormats {
            get {
                return this.customFormatsField;
            }
            set {
                this.customFormatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PredefinedFormat", IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PredefinedFormat> PredefinedFormats {
            get {
                return this.predefinedFormatsField;
            }
            set {
                this.predefinedFormatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Sensor", IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<SerialSensor> Sensors {
            get {
                return this.sensorsField;
            }
            set {
                this.sensorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Channel> Channels {
            get {
                return this.channelsField;
            }
            set {
                this.channelsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SensorType", IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<SensorType> SensorTypes {
            get {
                return this.sensorTypesField;
            }
            set {
                this.sensorTypesField = value;
            }
        }


        public SerialDataFormat FindDataFormat(EDataFormatType formatType, string formatId)
        {
            if (formatType == EDataFormatType.Custom && CustomFormats != null)
                return CustomFormats.FirstOrDefault(val => val.ID.Equals(formatId));
            else if (formatType  == EDataFormatType.PreDefined && PredefinedFormats != null)
                return PredefinedFormats.FirstOrDefault(val => val.ID.Equals(formatId));
            return null;
        }


        public override Serial DeepClone()
        {
            return new Serial()
            {
                PredefinedFormats = PredefinedFormats != null ? PredefinedFormats.DeepClone<PredefinedFormat, SerialDataFormat>() : null,
                CustomFormats = CustomFormats != null ? CustomFormats.DeepClone<CustomFormat, SerialDataFormat>() : null,
                Sensors = Sensors != null ? Sensors.DeepClone<SerialSensor, Sensor>() : null,
                Channels = Channels != null ? Channels.DeepClone() : null,
                SensorTypes = SensorTypes != null ? SensorTypes.DeepClone() : null
            };
        }


        internal IEnumerable<string> GetAllAssignedComPorts()
        {
            if(Sensors != null)
                return Sensors.Cast<SerialSensor>().Where(sensor => !string.IsNullOrEmpty(sensor.ComPort)).Select(sensor => sensor.ComPort).ToList();
            return new List<string>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="SerialDataFormat", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerialDataFormat : EntityBase<SerialDataFormat> {
        
        private string versionCodeField;
        
        private string descrField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VersionCode {
            get {
                return this.versionCodeField;
            }
            set {
                this.versionCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }


        public virtual int GetNumberOfChannels()
        {
            return 0;
        }

        public override string ToString()
        {
            return Descr;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            var objCasted = obj as SerialDataFormat;

            if (objCasted == null) return false;

            return ID == objCasted.ID;
        }

        public override int GetHashCode()
        {
            return ID == null ? 0 : ID.GetHashCode();
        }

        public override SerialDataFormat DeepClone()
        {
            var clone = new SerialDataFormat();
            DeepClone(clone);
            return clone;
        }
        public override ValidationResult Validate(string propertyName, object value)
        {
            if (propertyName == this.GetPropertyName(x => x.Descr))
                return new StringSchemaValidator(false, 1, 100, true, Protocol.InvalidChars).Test(value);
            return base.Validate(propertyName, value);
        }

        protected virtual void DeepClone(SerialDataFormat clone)
        {
            clone.ID = ID;
            clone.Descr = Descr;
            clone.VersionCode = VersionCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFormat", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CustomFormat : SerialDataFormat {
        
        private System.Collections.Generic.List<MessageLine> messageLinesField;
        
        private int messageDelimiterIDField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("MessageLine", IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<MessageLine> MessageLines {
            get {
                return this.messageLinesField;
            }
            set {
                this.messageLinesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MessageDelimiterID {
            get {
                return this.messageDelimiterIDField;
            }
            set {
                this.messageDelimiterIDField = value;
            }
        }

        public override int GetNumberOfChannels()
        {
            var numOfChannels = 0;
            if (MessageLines == null)
                return numOfChannels;
            foreach (var ml in MessageLines)
            {
                numOfChannels += ml.Elements.Count(val => val == 1);
            }
            return numOfChannels;
        }

        public override string ToString()
        {
            return Descr;
        }


        public override SerialDataFormat DeepClone()
        {
            var clone = new CustomFormat();
            DeepClone(clone);
            return clone;
        }

        protected override void DeepClone(SerialDataFormat clone)
        {
            base.DeepClone(clone);
            ((CustomFormat)clone).MessageDelimiterID = MessageDelimiterID;
            ((CustomFormat)clone).MessageLines = MessageLines != null ? MessageLines.DeepClone() : null;
        }
    }
}
