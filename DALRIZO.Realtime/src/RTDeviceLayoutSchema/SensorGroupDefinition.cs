namespace DALRIZO.Realtime.RTDeviceLayoutSchema {
    using System.Xml.Serialization;
    using System.Linq;
    using DALRIZO.Realtime.ClientInterface.Utilities;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    [System.Xml.Serialization.XmlRootAttribute("Digital", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", IsNullable=false)]
    [System.Runtime.Serialization.DataContract(Name="SensorGroupDefinition", Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema")]
    public class SensorGroupDefinition : EntityBase<SensorGroupDefinition> {
        
        private System.Collections.Generic.List<Sensor> sensorsField;
        
        private System.Collections.Generic.List<Channel> channelsField;
        
        private System.Collections.Generic.List<SensorType> sensorTypesField;
        
        private System.Collections.Generic.List<ChannelType> channelTypesField;
        
        private System.Collections.Generic.List<int> availableChannelsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<Sensor> Sensors {
            get {
                return this.sensorsField;
            }
            set {
                this.sensorsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<Channel> Channels {
            get {
                return this.channelsField;
            }
            set {
                this.channelsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SensorType", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<SensorType> SensorTypes {
            get {
                return this.sensorTypesField;
            }
            set {
                this.sensorTypesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ChannelType", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<ChannelType> ChannelTypes {
            get {
                return this.channelTypesField;
            }
            set {
                this.channelTypesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ChannelNumber", IsNullable=false)]
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<int> AvailableChannels {
            get {
                return this.availableChannelsField;
            }
            set {
                this.availableChannelsField = value;
            }
        }

        /// <summary>
        /// Returns all unassigned <see cref="AvailableChannels"/>. If the optional <paramref name="includeThisChannel"/> is specified that channel is always returned even if assigned.
        /// </summary>
        /// <param name="includeThisChannel"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<int> GetUnassignedChannels(int? includeThisChannel) {
            var unassignedAvailableChannels = new System.Collections.Generic.List<int>(this.AvailableChannels);

            if (Channels != null) {
                foreach (var channel in Channels) {
                    unassignedAvailableChannels.Remove(channel.ChannelNumber);
                }
            }

            if (includeThisChannel.HasValue && !unassignedAvailableChannels.Any(x => x == includeThisChannel.Value)) {
                unassignedAvailableChannels.Add(includeThisChannel.Value);
            }

            unassignedAvailableChannels.Sort();
            return unassignedAvailableChannels;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override SensorGroupDefinition DeepClone() {
            var result = new SensorGroupDefinition {
                AvailableChannels = AvailableChannels != null ? AvailableChannels.DeepClone() : null,
                Sensors = Sensors != null ? Sensors.DeepClone() : null,
                Channels = Channels != null ? Channels.DeepClone() : null,
                SensorTypes = SensorTypes != null ? SensorTypes.DeepClone() : null,
                ChannelTypes = ChannelTypes != null ? ChannelTypes.DeepClone() : null
            };
            return result;
        }
    }
}
