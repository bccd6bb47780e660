namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    using System.Linq;
    using System.Collections.Generic;
    using DALRIZO.Realtime.ClientInterface.Utilities;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContract(Name="Communication", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class Communication : EntityBase<Communication> {
        
        private System.Collections.Generic.List<DataProtocol> dataProtocolsField;
        
        private System.Collections.Generic.List<ModemType> modemTypesField;
        
        private System.Collections.Generic.List<Modem> modemsField;
        
        private System.Collections.Generic.List<RoutingPort> routingPortsField;

        private System.Collections.Generic.List<RealTimeComPort> realTimeComPortsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DataProtocol", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<DataProtocol> DataProtocols {
            get {
                return this.dataProtocolsField;
            }
            set {
                this.dataProtocolsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ModemType", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<ModemType> ModemTypes {
            get {
                return this.modemTypesField;
            }
            set {
                this.modemTypesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Modem", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<Modem> Modems {
            get {
                return this.modemsField;
            }
            set {
                this.modemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RoutingPort", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<RoutingPort> RoutingPorts {
            get {
                return this.routingPortsField;
            }
            set {
                this.routingPortsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RealTimeComPort", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<RealTimeComPort> RealTimeComPorts {
            get {
                return this.realTimeComPortsField;
            }
            set {
                this.realTimeComPortsField = value;
            }
        }

        /// <summary>
        /// Scans the <see cref="Modems"/>, <see cref="RoutingPorts"/> and <see cref="RealTimeComPorts"/> for assigned com ports.
        /// Returns a list of all the assigned values.
        /// </summary>
        /// <returns></returns>
        internal IEnumerable<string> GetAllAssignedComPorts() {
            var result = new List<string>();

            if (Modems != null) {
                result.AddRange(from modem in Modems.Cast<Modem>() where !string.IsNullOrEmpty(modem.ComPort) select modem.ComPort);
            }
            if (RoutingPorts != null) {
                result.AddRange(from routingPort in RoutingPorts.Cast<RoutingPort>() where !string.IsNullOrEmpty(routingPort.ComPort) select routingPort.ComPort);
            }
            if (RealTimeComPorts != null) {
                result.AddRange(from realtimeComPort in RealTimeComPorts where !string.IsNullOrEmpty(realtimeComPort.ComPort) select realtimeComPort.ComPort);
            }
            return result;
        }

        public bool HasAtLeastOneModemType() {
            return (ModemTypes != null) && (ModemTypes.Count > 0);
        }

        public bool HasAtLeastOneDataProtocol() {
            return (DataProtocols != null) && (DataProtocols.Count > 0);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override Communication DeepClone() {
            var result = new Communication {
                ModemTypes = ModemTypes != null ? ModemTypes.DeepClone() : null,
                DataProtocols = DataProtocols != null ? DataProtocols.DeepClone() : null,
                Modems = Modems != null ? Modems.DeepClone() : null,
                RoutingPorts = RoutingPorts != null ? RoutingPorts.DeepClone() : null,
                RealTimeComPorts = RealTimeComPorts != null ? RealTimeComPorts.DeepClone() : null
            };

            return result;
        }

    }
}
