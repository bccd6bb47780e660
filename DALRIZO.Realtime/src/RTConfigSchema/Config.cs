using System;
using System.Linq;
using System.Xml.Serialization;
using DALRIZO.Realtime.ClientInterface;
using System.Collections.Generic;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.RTOutSchema;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace DALRIZO.Realtime.RTConfigSchema
{
    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTConfigSchema")]
    [DataContract(Namespace = "http://www.dalrizo.no/RTConfigSchema", Name = "Config")]
    [System.Xml.Serialization.XmlRoot(Namespace = "http://www.dalrizo.no/RTConfigSchema", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.233")]
    public class Config : EntityBase<Config>
    {
        public const string Namespace = "http://www.dalrizo.no/RTConfigSchema";

        public const double CurrentProtocolVersion = 4.0;

        public const string WriteAccessCharacter = "W";
        public const string ReadAccessCharacter = "R";

        private static readonly Regex s_WriteAccessRegex = new Regex(string.Format("{0}(?<W>[1-4])", WriteAccessCharacter), RegexOptions.IgnoreCase);

        private static readonly Regex s_ReadAccessRegex = new Regex(string.Format("{0}(?<R>[1-4])", ReadAccessCharacter), RegexOptions.IgnoreCase);

        private List<NodeConfig> nodeConfigField;

        private string idField;

        private DateTime timeField;

        [DataMember()]
        [System.Xml.Serialization.XmlElementAttribute("NodeConfig", Order = 0)]
        public List<NodeConfig> NodeConfig
        {
            get
            {
                return this.nodeConfigField;
            }
            set
            {
                this.nodeConfigField = value;
            }
        }

        [DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [DataMember()]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DateTime Time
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

        public static Regex WriteAccessRegex
        {
            get { return s_WriteAccessRegex; }
        }

        public static Regex ReadAccessRegex
        {
            get { return s_ReadAccessRegex; }
        }

        public NodeConfig GetNodeConfigById(string id)
        {
            return this.GetNodeConfig(id, null, null);
        }

        public NodeConfig GetNodeConfigByProdNumber(string prodNo)
        {
            return this.GetNodeConfig(null, null, prodNo);
        }

        public NodeConfig GetNodeConfigBySensorAddress(string sensorAddress)
        {
            return this.GetNodeConfig(null, sensorAddress, null);
        }

        public NodeConfig GetNodeConfigByNodeType(ENodeType nodeType)
        {
            NodeConfig nodeConfig = null;

            if (this.NodeConfig != null)
            {
                nodeConfig = this.NodeConfig.FirstOrDefault(nc => nc.NodeResource.NodeType == nodeType);
            }

            return nodeConfig;
        }

        public void SelectAll()
        {
            if (this.NodeConfig != null)
            {
                foreach (NodeConfig nodeConfig in this.NodeConfig)
                {
                    nodeConfig.SelectAll();
                }
            }
        }

        public void SelectAll(EPropertySearchOptions includeCriteria, EPropertySearchOptions excludeCriteria, ESystemConfigAccessLevel readAccessLevel, ESystemConfigAccessLevel writEClientAccessLevel)
        {
            if (this.NodeConfig != null)
            {
                foreach (NodeConfig nodeConfig in this.NodeConfig)
                {
                    nodeConfig.SelectAll(includeCriteria, excludeCriteria, readAccessLevel, writEClientAccessLevel);
                }
            }
        }

        public string GetPropertyValue(ENodeType nodeType, EConfigType configType, string propertyCategoryDescr, string propertyDescr)
        {
            return this.GetPropertyValue(nodeType, configType, propertyCategoryDescr, propertyDescr, null);
        }

        public string GetPropertyValue(ENodeType nodeType, EConfigType configType, string propertyCategoryDescr, string propertyDescr, string defaultValue)
        {
            NodeConfig nodeConfig = this.GetNodeConfigByNodeType(nodeType);
            if (nodeConfig != null)
            {
                return nodeConfig.GetPropertyValue(configType, propertyCategoryDescr, propertyDescr, defaultValue);
            }

            return defaultValue;
        }

        public string GetPropertyInstanceValue(ENodeType nodeType, EConfigType configType, string propertyCategoryDescr, string propertyDescr, int instanceIndex)
        {
            return this.GetPropertyInstanceValue(nodeType, configType, propertyCategoryDescr, propertyDescr, instanceIndex, null);
        }

        public string GetPropertyInstanceValue(ENodeType nodeType, EConfigType configType, string propertyCategoryDescr, string propertyDescr, int instanceIndex, string defaultValue)
        {
            NodeConfig nodeConfig = this.GetNodeConfigByNodeType(nodeType);
            if (nodeConfig != null)
            {
                return nodeConfig.GetPropertyInstanceValue(configType, propertyCategoryDescr, propertyDescr, instanceIndex, defaultValue);
            }

            return defaultValue;
        }

        public string GetPropertyAttributeValue(ENodeType nodeType, EConfigType configType, string propertyCategoryDescr, string propertyDescr, EPropertyAttribute attribute, string defaultValue)
        {
            NodeConfig nodeConfig = this.GetNodeConfigByNodeType(nodeType);
            if (nodeConfig != null)
            {
                return nodeConfig.GetPropertyAttributeValue(configType, propertyCategoryDescr, propertyDescr, attribute, defaultValue);
            }

            return defaultValue;
        }

        public override Config DeepClone()
        {
            // Clone all.
            return this.DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);
        }

        public Config DeepClone(EPropertySearchOptions cloneCriteria, bool discardOptionalAttributes, ESystemConfigAccessLevel accessLevel)
        {
            Config clone = new Config
            {
                ID = this.ID,
                Time = this.Time,
                NodeConfig = null,
            };

            List<NodeConfig> nodeConfigs = new List<NodeConfig>();
            if (this.NodeConfig != null)
            {
                nodeConfigs.AddRange(
                    this.NodeConfig.Select(nc => nc.DeepClone(cloneCriteria, discardOptionalAttributes, accessLevel))
                                   .Where(child => child != null));
            }

            if (nodeConfigs.Count > 0)
            {
                clone.NodeConfig = nodeConfigs;
            }

            return clone;
        }

        public void CommitValueModifications()
        {
            if (this.NodeConfig != null)
            {
                foreach (NodeConfig nodeConfig in this.NodeConfig)
                {
                    nodeConfig.CommitValueModifications();
                    nodeConfig.UpdateNodeDescription();
                }
            }
        }

        public void UndoValueModifications()
        {
            if (this.NodeConfig != null)
            {
                foreach (NodeConfig nodeConfig in this.NodeConfig)
                {
                    nodeConfig.UndoValueModifications();
                }
            }
        }

        public override string ToString()
        {
            return !string.IsNullOrEmpty(this.ID) ? this.ID : base.ToString();
        }

        private NodeConfig GetNodeConfig(string id, string address, string prodNo)
        {
            NodeConfig nodeConfig = null;
            if (this.NodeConfig != null)
            {
                nodeConfig = this.NodeConfig.FirstOrDefault(nc => ((id != null && nc.ID == id) || (address != null && nc.Adr == address) || (prodNo != null && nc.ProdNo == prodNo)));
            }

            return nodeConfig;
        }
    }
}
