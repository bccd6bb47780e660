namespace DALRIZO.Realtime.RTConfigSchema {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Runtime.Serialization;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using DALRIZO.Realtime.ClientInterface;
    using DALRIZO.Realtime.ClientInterface.Utilities;


    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [DesignerCategoryAttribute("code")]
    [DataContractAttribute(Name="Instance", Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [XmlType(AnonymousType=true, Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [XmlRootAttribute(Namespace="http://www.dalrizo.no/RTConfigSchema", IsNullable=false)]
    public class Instance : EntityBase<Instance> {
        
        private int indexField;
        
        private string valueField;
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [XmlTextAttribute()]
        [DataMember()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public override Instance DeepClone() {
            Instance clone = new Instance();
            clone.Index = Index;
            clone.Value = Value;
            
            return clone;
        }

        public override string ToString()
        {
            if (String.IsNullOrEmpty(Value))
                return base.ToString();

            return Value;
        }
    }
    
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [DesignerCategoryAttribute("code")]
    [DataContractAttribute(Name="Property", Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [XmlType(AnonymousType=true, Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [XmlRootAttribute(Namespace="http://www.dalrizo.no/RTConfigSchema", IsNullable=false)]
    public class Property : EntityBase<Property> {
        
        private System.Collections.Generic.List<Instance> instanceField;
        
        private System.Collections.Generic.List<string> textField;
        
        private int idField;
        
        private string descrField;
        
        private string typeField;
        
        private string formatField;
        
        private string unitField;
        
        private string minField;
        
        private string maxField;
        
        private string enumField;
        
        private string defaultsField;
        
        private string accessField;
        
        private string enableDependencyIDField;
        
        private string disableDependencyIDField;
        
        private bool standAloneField;
        
        private bool standAloneFieldSpecified;
        
        private bool editWhileRecordingField;
        
        private bool editWhileRecordingFieldSpecified;
        
        private bool resetRequiredField;
        
        private bool resetRequiredFieldSpecified;
        
        private bool sensorLookupField;
        
        private bool sensorLookupFieldSpecified;
        
        private string parameterLookupSensorRefField;
        
        private string lookupUnitsField;
        
        private string lookupSensorProdNoField;
        
        [XmlElementAttribute("Instance", Order=0)]
        [DataMember()]
        public System.Collections.Generic.List<Instance> Instance {
            get {
                return this.instanceField;
            }
            set {
                this.instanceField = value;
            }
        }
        
        [XmlTextAttribute()]
        [DataMember()]
        public System.Collections.Generic.List<string> Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Enum {
            get {
                return this.enumField;
            }
            set {
                this.enumField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Defaults {
            get {
                return this.defaultsField;
            }
            set {
                this.defaultsField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string EnableDependencyID {
            get {
                return this.enableDependencyIDField;
            }
            set {
                this.enableDependencyIDField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string DisableDependencyID {
            get {
                return this.disableDependencyIDField;
            }
            set {
                this.disableDependencyIDField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public bool StandAlone {
            get {
                return this.standAloneField;
            }
            set {
                this.standAloneField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        [DataMember()]
        public bool StandAloneSpecified {
            get {
                return this.standAloneFieldSpecified;
            }
            set {
                this.standAloneFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public bool EditWhileRecording {
            get {
                return this.editWhileRecordingField;
            }
            set {
                this.editWhileRecordingField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        [DataMember()]
        public bool EditWhileRecordingSpecified {
            get {
                return this.editWhileRecordingFieldSpecified;
            }
            set {
                this.editWhileRecordingFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public bool ResetRequired {
            get {
                return this.resetRequiredField;
            }
            set {
                this.resetRequiredField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        [DataMember()]
        public bool ResetRequiredSpecified {
            get {
                return this.resetRequiredFieldSpecified;
            }
            set {
                this.resetRequiredFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public bool SensorLookup {
            get {
                return this.sensorLookupField;
            }
            set {
                this.sensorLookupField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        [DataMember()]
        public bool SensorLookupSpecified {
            get {
                return this.sensorLookupFieldSpecified;
            }
            set {
                this.sensorLookupFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string ParameterLookupSensorRef {
            get {
                return this.parameterLookupSensorRefField;
            }
            set {
                this.parameterLookupSensorRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string LookupUnits {
            get {
                return this.lookupUnitsField;
            }
            set {
                this.lookupUnitsField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string LookupSensorProdNo {
            get {
                return this.lookupSensorProdNoField;
            }
            set {
                this.lookupSensorProdNoField = value;
            }
        }
        
        [XmlIgnore]
        public string Value
        {
            get
            {
                if (Text == null || Text.Count < 1)
                    return null;

                return Text[0];
            }
            set
            {
                if (Text == null || Text.Count < 1)
                {
                    Text = new System.Collections.Generic.List<string>( new string[] { null });
                }

                value = String.IsNullOrEmpty(value) ? null : value;
                if (IsCastedValueModified(value, Text[0], Type))
                {
                    if (!IsValueModified)
                    {
                        OriginalValue = Text[0];
                        IsValueModified = true;
                    }
                    else if (IsValueModified && !IsCastedValueModified(value, OriginalValue, Type))
                    {
                        IsValueModified = false;
                    }
   
                    Text[0] = value;
                }
            }
        }

        [NonSerialized]
        private bool m_IsValueModified;
        [XmlIgnore]
        public bool IsValueModified
        {
            get { return m_IsValueModified; }
            set { m_IsValueModified = value; }
        }

        [NonSerialized]
        private bool m_IsInstanceArrayModified;
        [XmlIgnore]
        public bool IsInstanceArrayModified
        {
            get { return m_IsInstanceArrayModified; }
            set { m_IsInstanceArrayModified = value; }
        }

        [NonSerialized]
        private string m_OriginalValue;
        [XmlIgnore]
        public string OriginalValue
        {
            get { return m_OriginalValue; }
            set { m_OriginalValue = value; }
        }

        [NonSerialized]
        private System.Collections.Generic.List<Instance> m_OriginalInstanceArray;
        [XmlIgnore]
        public System.Collections.Generic.List<Instance> OriginalInstanceArray
        {
            get { return m_OriginalInstanceArray; }
            set { m_OriginalInstanceArray = value; }
        }

        [NonSerialized]
        private bool m_IsSelected;
        [XmlIgnore]
        public bool IsSelected
        {
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        }

        [XmlIgnore]
        public ESystemConfigAccessLevel ReadAccessLevel {
            get {
                ESystemConfigAccessLevel readAccessLevel = ESystemConfigAccessLevel.IncludeAll;

                if (Access != null)
                {
                    Match match = System.Text.RegularExpressions.Regex.Match(Access, "R(?<R>[1-4])", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (match.Success)
                        readAccessLevel = (ESystemConfigAccessLevel)int.Parse(match.Groups["R"].Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                }

                return readAccessLevel;
            }
        }

        [XmlIgnore]
        public ESystemConfigAccessLevel WriteAccessLevel {
            get {
                ESystemConfigAccessLevel writeAccessLevel = ESystemConfigAccessLevel.IncludeAll;

                if (Access != null)
                {
                    Match match = System.Text.RegularExpressions.Regex.Match(Access, "W(?<W>[1-4])", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (match.Success)
                        writeAccessLevel = (ESystemConfigAccessLevel)int.Parse(match.Groups["W"].Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                }

                return writeAccessLevel;
            }
        }

        public Property()
        {

        }

        public Property(int id, string descr, string type, string access, string value)
            : this()
        {
            this.ID = id;
            this.Descr = descr;
            this.Type = type;
            this.Access = access;
            this.Text = new System.Collections.Generic.List<string>(new string[] { value });
        }

        public bool HasInstance()
        {
            return (this.Instance != null && this.Instance.Count > 0);
        }

        public bool HasInstance(int index)
        {
            return (GetInstanceValue(index) != null);
        }

        public bool HasInstance(string value)
        {
            return (GetInstanceIndex(value) != -1);
        }

        public string GetInstanceValue(int index)
        {
            if (this.Instance != null)
            {
                return
                    (from instance in this.Instance
                     where instance.Index == index
                     select instance.Value).FirstOrDefault();
            }

            return null;
        }

        public int GetInstanceIndex(string value)
        {
            if (this.Instance != null)
            {
                foreach (Instance instance in this.Instance)
                {
                    if (instance.Value == value)
                    {
                        return instance.Index;
                    }
                }
            }

            return -1;
        }
        
        public void SetValue(string newValue)
        {
            Value = newValue;
        }

        public System.Collections.Generic.List<Instance> GetInstanceArrayClone()
        {
            if (this.Instance != null)
            {
                return (from instance in this.Instance
                        select instance.DeepClone()).ToList();
            }

            return null;
        }

        public int GetLargestInstanceIndex()
        {
            if (this.Instance == null || this.Instance.Count == 0)
                return -1;

            return this.Instance.Max(x => x.Index);
        }

        public void SetInstanceArray(System.Collections.Generic.List<Instance> newInstanceArray)
        {
            if (IsInstanceArrayEqual(this.Instance, newInstanceArray))
                return;

            if (!IsInstanceArrayModified)
            {
                OriginalInstanceArray = this.Instance;
                IsInstanceArrayModified = true;
            }
            else if (IsInstanceArrayModified && IsInstanceArrayEqual(OriginalInstanceArray, newInstanceArray))
            {
                IsInstanceArrayModified = false;
            }

            this.Instance = newInstanceArray;
        }

        public System.Collections.Generic.List<ClientInterface.DataContracts.EnumValue> GetEnumValues()
        {
            if (!String.IsNullOrEmpty(Enum))
            {
                return ClientInterface.DataContracts.EnumValue.CreateFromEnumAttribute(Enum);
            }

            return new System.Collections.Generic.List<ClientInterface.DataContracts.EnumValue>();
        }

        public System.Collections.Generic.List<double> GetDefaultValues()
        {
            if (!String.IsNullOrEmpty(Defaults))
            {
                string[] defaultArray = Defaults.Split(new char[] { ';' });
                return (from value in defaultArray
                        select Double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture)).ToList();
            }

            return new System.Collections.Generic.List<double>();
        }

        public override Property DeepClone() {
            return DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);
        }

        public Property DeepClone(EPropertySearchOptions cloneCriteria, bool discardOptionalAttributes, ESystemConfigAccessLevel accessLevel)
        {
            if (accessLevel < this.ReadAccessLevel)
                return null;

            Property clone = null;
            bool cloneCondition = true;

            if ((cloneCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
            {
                cloneCondition &= IsValueModified || IsInstanceArrayModified;
            }

            if ((cloneCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
            {
                cloneCondition &= IsSelected;
            }

            if ((cloneCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
            {
                cloneCondition &= StandAloneSpecified && StandAlone;
            }

            if (cloneCondition)
            {
                clone = new Property();

                clone.IsValueModified = IsValueModified;
                clone.OriginalValue = OriginalValue;
                clone.IsInstanceArrayModified = IsInstanceArrayModified;
                clone.IsSelected = IsSelected;
                
                clone.ID = ID;
                clone.Type = Type;
                clone.Instance = Instance.DeepClone();
                clone.Text = Text.DeepClone();
                clone.OriginalInstanceArray = OriginalInstanceArray.DeepClone();

                if (!discardOptionalAttributes)
                {
                    clone.Descr = Descr;
                    clone.Format = Format;
                    clone.Unit = Unit;
                    clone.Min = Min;
                    clone.Max = Max;
                    clone.Enum = Enum;
                    clone.Defaults = Defaults;
                    clone.Access = Access;
                    clone.StandAlone = StandAlone;
                    clone.StandAloneSpecified = StandAloneSpecified;
                    clone.EditWhileRecording = EditWhileRecording;
                    clone.EditWhileRecordingSpecified = EditWhileRecordingSpecified;
                    clone.EnableDependencyID = EnableDependencyID;
                    clone.DisableDependencyID = DisableDependencyID;
                    clone.ResetRequired = ResetRequired;
                    clone.ResetRequiredSpecified = ResetRequiredSpecified;
                    clone.SensorLookup = SensorLookup;
                    clone.SensorLookupSpecified = SensorLookupSpecified;
                    clone.ParameterLookupSensorRef = ParameterLookupSensorRef;
                    clone.LookupUnits = LookupUnits;
                    clone.LookupSensorProdNo = LookupSensorProdNo;
                }
            }

            return clone;
        }


        public void CommitValueModifications()
        {
            if (IsValueModified)
            {
                OriginalValue = null;
                IsValueModified = false;
            }

            if (IsInstanceArrayModified)
            {
                OriginalInstanceArray = null;
                IsInstanceArrayModified = false;
            }
        }

        public void UndoValueModifications()
        {
            if (IsValueModified)
            {
                if (Text == null || Text.Count < 1)
                {
                    Text = new System.Collections.Generic.List<string>(new string[] { null });
                }

                Text[0] = OriginalValue;
                OriginalValue = null;
                IsValueModified = false;
            }

            if (IsInstanceArrayModified)
            {
                this.Instance = OriginalInstanceArray;
                OriginalInstanceArray = null;
                IsInstanceArrayModified = false;
            }
        }

        public override string ToString()
        {
            if (String.IsNullOrEmpty(Descr))
                return base.ToString();

            return Descr;
        }

        private static bool IsCastedValueModified(string value, string originalValue, string dataType)
        {
            bool isModified;
            if (String.IsNullOrEmpty(dataType))
            {
                isModified = (value != originalValue);
            }
            else if ((value == null && originalValue != null) || (value != null && originalValue == null))
            {
                isModified = true;
            }
            else if (value == null)
            {
                isModified = false;
            }
            else
            {
                try
                {
                    switch (dataType)
                    {
                        case "VT_BOOL":
                            isModified = (bool.Parse(value) != bool.Parse(originalValue));
                            break;

                        case "VT_UI1":
                        case "VT_UI2":
                        case "VT_UI4":
                            isModified = (UInt32.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture) != UInt32.Parse(originalValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture));
                            break;

                        case "VT_I1":
                        case "VT_I2":
                        case "VT_I4":
                            isModified = (Int32.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture) != Int32.Parse(originalValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture));
                            break;

                        case "VT_R4":
                        case "VT_R8":
                            isModified = (Double.Parse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture) != Double.Parse(originalValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture));
                            break;

                        case "VT_DATE":
                            isModified = (DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture) != DateTime.Parse(originalValue, System.Globalization.CultureInfo.InvariantCulture));
                            break;

                        default:
                            isModified = (value != originalValue);
                            break;
                    }
                }
                catch (System.Exception)
                {
                    isModified = (value != originalValue);
                }
            }

            return isModified;
        }

        private static bool IsInstanceArrayEqual(System.Collections.Generic.List<Instance> oldArray, System.Collections.Generic.List<Instance> newArray)
        {
            if (oldArray == null || oldArray.Count < 1)
            {
                if (newArray == null || newArray.Count < 1)
                    return true;
            }

            if (oldArray == null || newArray == null)
                return false;

            if (oldArray.Count != newArray.Count)
                return false;

            for (int i = 0; i < oldArray.Count; ++i)
            {
                if (oldArray[i].Index != newArray[i].Index ||
                    oldArray[i].Value != newArray[i].Value)
                {
                    return false;
                }
            }

            return true;
        }
    }
    
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [DesignerCategoryAttribute("code")]
    [DataContractAttribute(Name="InstanceCount", Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [XmlType(AnonymousType=true, Namespace="http://www.dalrizo.no/RTConfigSchema")]
    [XmlRootAttribute(Namespace="http://www.dalrizo.no/RTConfigSchema", IsNullable=false)]
    public class InstanceCount : EntityBase<InstanceCount> {
        
        private int minField;
        
        private int maxField;
        
        private string accessField;
        
        private string valueField;

        [NonSerialized]
        private bool m_IsValueModified;

        [NonSerialized]
        private string m_OriginalValue;

        [NonSerialized]
        private bool m_IsSelected;

        public InstanceCount()
        {
            this.minField = 0;
            this.maxField = 255;
        }
        
        [XmlAttributeAttribute()]
        [DefaultValue(0)]
        [DataMember()]
        public int Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DefaultValue(255)]
        [DataMember()]
        public int Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        [DataMember()]
        public string Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        [XmlTextAttribute()]
        [DataMember()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [XmlIgnore()]
        public bool IsValueModified {
            get { return m_IsValueModified; }
            set { m_IsValueModified = value; }
        }
        
        [XmlIgnore()]
        public string OriginalValue {
            get { return m_OriginalValue; }
            set { m_OriginalValue = value; }
        }
        
        [XmlIgnore()]
        public bool IsSelected {
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        }
        
        [XmlIgnore()]
        public ESystemConfigAccessLevel ReadAccessLevel {
            get {
                ESystemConfigAccessLevel readAccessLevel = ESystemConfigAccessLevel.IncludeAll;
                
                if (Access != null) {
                    Match match = Config.ReadAccessRegex.Match(Access);
                    if (match.Success)
                        readAccessLevel = ((ESystemConfigAccessLevel)(System.Int32.Parse(match.Groups["R"].Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture)));
                }
                return readAccessLevel;
            }
        }
        
        [XmlIgnore()]
        public ESystemConfigAccessLevel WriteClientAccessLevel {
            get {
                ESystemConfigAccessLevel writeAccessLevel = ESystemConfigAccessLevel.IncludeAll;
                
                if (Access != null) {
                    Match match = Config.WriteAccessRegex.Match(Access);
                    if (match.Success)
                        writeAccessLevel = ((ESystemConfigAccessLevel)(System.Int32.Parse(match.Groups["W"].Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture)));
                }
                return writeAccessLevel;
            }
        }
        
        public void SetValue(int newValue) {
            string newValueStr = newValue.ToInvString();
            if (Value != newValueStr) {
                if (!IsValueModified) {
                    OriginalValue = Value;
                    IsValueModified = true;
                }
                else if (IsValueModified && (newValueStr == OriginalValue)) {
                    IsValueModified = false;
                }
                Value = newValueStr;
            }
        }
        
        public int GetValue() {
            int value;
            if (int.TryParse(Value,NumberStyles.Integer,CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            
            // Default
            return 0;
        }

        public override InstanceCount DeepClone()
        {
            return DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);
        }

        public InstanceCount DeepClone(EPropertySearchOptions cloneCriteria, bool discardOptionalAttributes, ESystemConfigAccessLevel accessLevel)
        {
            if (accessLevel < this.ReadAccessLevel)
                return null;

            InstanceCount clone = null;
            bool cloneCondition = true;

            if ((cloneCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
            {
                cloneCondition &= IsValueModified;
            }

            if ((cloneCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
            {
                cloneCondition &= IsSelected;
            }

            if (cloneCondition)
            {
                clone = new InstanceCount();

                clone.Value = Value;
                clone.IsValueModified = IsValueModified;
                clone.OriginalValue = OriginalValue;
                clone.IsSelected = IsSelected;

                if (!discardOptionalAttributes)
                {
                    clone.Min = Min;
                    clone.Max = Max;
                    clone.Access = Access;
                }
            }

            return clone;
        }

        public void CommitValueModifications()
        {
            if (IsValueModified)
            {
                OriginalValue = string.Empty;
                IsValueModified = false;
            }
        }

        public void UndoValueModifications()
        {
            if (IsValueModified)
            {
                Value = OriginalValue;
                OriginalValue = string.Empty;
                IsValueModified = false;
            }
        }

        public override string ToString()
        {
            return Value + " instance(s)";
        }
    }
}
