using System;
using System.Linq;
using System.Xml.Serialization;
using DALRIZO.Realtime.ClientInterface;
using System.Collections.Generic;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTConfigSchema
{
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTConfigSchema", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTConfigSchema")]
    [DataContract(Namespace = "http://www.dalrizo.no/RTConfigSchema", Name = "NodeConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    public class NodeConfig : EntityBase<NodeConfig>
    {

        private List<ConfigCategory> configCategoryField;

        private string idField;

        private string serialNoField;

        private string prodNoField;

        private string prodNameField;

        private string descrField;

        private string adrField;

        private bool isSensorField;

        private bool isSensorFieldSpecified;

        private double protocolVerField;

        private double configVerField;

        private int nodeTypeIDField;

        private bool nodeTypeIDFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("ConfigCategory", Order = 0)]
        [DataMember()]
        public List<ConfigCategory> ConfigCategory
        {
            get
            {
                return this.configCategoryField;
            }
            set
            {
                this.configCategoryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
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
        [DataMember()]
        public string SerialNo
        {
            get
            {
                return this.serialNoField;
            }
            set
            {
                this.serialNoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
        public string ProdNo
        {
            get
            {
                return this.prodNoField;
            }
            set
            {
                this.prodNoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
        public string ProdName
        {
            get
            {
                return this.prodNameField;
            }
            set
            {
                this.prodNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
        public string Adr
        {
            get
            {
                return this.adrField;
            }
            set
            {
                this.adrField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
        public bool IsSensor
        {
            get
            {
                return this.isSensorField;
            }
            set
            {
                this.isSensorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [DataMember()]
        public bool IsSensorSpecified
        {
            get
            {
                return this.isSensorFieldSpecified;
            }
            set
            {
                this.isSensorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
        public double ProtocolVer
        {
            get
            {
                return this.protocolVerField;
            }
            set
            {
                this.protocolVerField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
        public double ConfigVer
        {
            get
            {
                return this.configVerField;
            }
            set
            {
                this.configVerField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DataMember()]
        public int NodeTypeID
        {
            get
            {
                return this.nodeTypeIDField;
            }
            set
            {
                this.nodeTypeIDField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [DataMember()]
        public bool NodeTypeIDSpecified
        {
            get
            {
                return this.nodeTypeIDFieldSpecified;
            }
            set
            {
                this.nodeTypeIDFieldSpecified = value;
            }
        }

        [NonSerialized]
        private NodeResource m_NodeResource;

        [XmlIgnore]
        public NodeResource NodeResource
        {
            get
            {
                if (m_NodeResource == null)
                {
                    if (this.NodeTypeIDSpecified)
                    {
                        m_NodeResource = NodeResource.FindResource(this.NodeTypeID, this.ProdNo, this.ProdName, this.IsSensor);
                    }
                    else
                    {
                        m_NodeResource = NodeResource.FindResource(this.ProdNo, this.ProdName, this.IsSensor);
                    }
                }

                return m_NodeResource;
            }
        }

        public ConfigCategory GetConfigCategory(EConfigType configType)
        {
            return this.GetConfigCategory((int)configType, null);
        }

        public ConfigCategory GetConfigCategoryById(int id)
        {
            return this.GetConfigCategory(id, null);
        }

        public ConfigCategory GetConfigCategoryByDescr(string description)
        {
            return this.GetConfigCategory(null, description);
        }

        public bool HasProperties(bool ignoreStandAloneProperties)
        {
            bool hasProperties = false;

            if (this.ConfigCategory != null)
            {
                foreach (ConfigCategory configCategory in this.ConfigCategory)
                {
                    hasProperties |= configCategory.HasProperties(ignoreStandAloneProperties);
                }
            }

            return hasProperties;
        }

        public bool HasProperties(EPropertySearchOptions includeCriteria, EPropertySearchOptions excludeCriteria, ESystemConfigAccessLevel readAccessLevel, ESystemConfigAccessLevel writEClientAccessLevel)
        {
            if (this.ConfigCategory == null)
            {
                return false;
            }

            return this.ConfigCategory.Any(cc => cc.HasProperties(includeCriteria, excludeCriteria, readAccessLevel, writEClientAccessLevel));
        }

        public void UpdateNodeDescription()
        {
            ConfigCategory userMaintenanceCategory = this.GetConfigCategory(EConfigType.UserMaintenance);
            if (userMaintenanceCategory == null)
            {
                return;
            }

            PropertyCategory mandatoryPropCat = userMaintenanceCategory.GetPropertyCategoryByDescr("Mandatory");
            if (mandatoryPropCat != null)
            {
                Property descriptionProperty = mandatoryPropCat.GetPropertyByDescr("Node Description");
                if (descriptionProperty != null)
                {
                    this.Descr = descriptionProperty.Value;
                }
            }
        }

        public string GetPropertyValue(EConfigType configType, string propertyCategoryDescr, string propertyDescr)
        {
            return this.GetPropertyValue(configType, propertyCategoryDescr, propertyDescr, null);
        }

        public string GetPropertyValue(EConfigType configType, string propertyCategoryDescr, string propertyDescr, string defaultValue)
        {
            ConfigCategory configCategory = this.GetConfigCategory(configType);
            if (configCategory != null)
            {
                return configCategory.GetPropertyValue(propertyCategoryDescr, propertyDescr, defaultValue);
            }

            return defaultValue;
        }

        public string GetPropertyInstanceValue(EConfigType configType, string propertyCategoryDescr, string propertyDescr, int instanceIndex)
        {
            return this.GetPropertyInstanceValue(configType, propertyCategoryDescr, propertyDescr, instanceIndex, null);
        }

        public string GetPropertyInstanceValue(EConfigType configType, string propertyCategoryDescr, string propertyDescr, int instanceIndex, string defaultValue)
        {
            ConfigCategory configCategory = this.GetConfigCategory(configType);
            if (configCategory != null)
            {
                return configCategory.GetPropertyInstanceValue(propertyCategoryDescr, propertyDescr, instanceIndex, defaultValue);
            }

            return defaultValue;
        }

        public string GetPropertyAttributeValue(EConfigType configType, string propertyCategoryDescr, string propertyDescr, EPropertyAttribute attribute, string defaultValue)
        {
            ConfigCategory configCategory = this.GetConfigCategory(configType);
            if (configCategory != null)
            {
                return configCategory.GetPropertyAttributeValue(propertyCategoryDescr, propertyDescr, attribute, defaultValue);
            }

            return defaultValue;
        }

        public void SelectAll()
        {
            if (this.ConfigCategory != null)
            {
                foreach (ConfigCategory configCategory in this.ConfigCategory)
                {
                    configCategory.SelectAll();
                }
            }
        }

        public void SelectAll(EPropertySearchOptions includeCriteria,
                              EPropertySearchOptions excludeCriteria,
                              ESystemConfigAccessLevel readAccessLevel,
                              ESystemConfigAccessLevel writEClientAccessLevel)
        {
            if (this.ConfigCategory != null)
            {
                foreach (ConfigCategory configCategory in this.ConfigCategory)
                {
                    configCategory.SelectAll(includeCriteria, excludeCriteria, readAccessLevel, writEClientAccessLevel);
                }
            }
        }

        public override NodeConfig DeepClone()
        {
            // Clone all.
            return this.DeepClone(EPropertySearchOptions.None, false, ESystemConfigAccessLevel.IncludeAll);
        }

        public NodeConfig DeepClone(EPropertySearchOptions cloneCriteria, bool discardOptionalAttributes, ESystemConfigAccessLevel accessLevel)
        {
            NodeConfig nodeConfig = null;

            List<ConfigCategory> childCategories = new List<ConfigCategory>();

            if (this.ConfigCategory != null)
            {
                childCategories.AddRange(
                    this.ConfigCategory.Select(cc => cc.DeepClone(cloneCriteria, discardOptionalAttributes, accessLevel))
                                        .Where(child => child != null));
            }

            bool wasMatch = true;
            if ((cloneCriteria & EPropertySearchOptions.Modified) == EPropertySearchOptions.Modified)
            {
                wasMatch = false;
            }

            if ((cloneCriteria & EPropertySearchOptions.Selected) == EPropertySearchOptions.Selected)
            {
                wasMatch = false;
            }

            if ((cloneCriteria & EPropertySearchOptions.StandAlone) == EPropertySearchOptions.StandAlone)
            {
                wasMatch = false;
            }

            if (childCategories.Count > 0)
            {
                wasMatch = true;
            }

            if (wasMatch)
            {
                nodeConfig = new NodeConfig()
                {
                    ID = this.ID,
                    ConfigVer = this.ConfigVer,
                };

                if (childCategories.Count > 0)
                {
                    nodeConfig.ConfigCategory = childCategories;
                }

                if (!discardOptionalAttributes)
                {
                    nodeConfig.SerialNo = this.SerialNo;
                    nodeConfig.ProdNo = this.ProdNo;
                    nodeConfig.ProdName = this.ProdName;
                    nodeConfig.Descr = this.Descr;
                    nodeConfig.Adr = this.Adr;
                    nodeConfig.ProtocolVer = this.ProtocolVer;
                    nodeConfig.IsSensorSpecified = this.IsSensorSpecified;
                    nodeConfig.IsSensor = this.IsSensor;
                    nodeConfig.NodeTypeIDSpecified = this.NodeTypeIDSpecified;
                    nodeConfig.NodeTypeID = this.NodeTypeID;
                }
            }

            return nodeConfig;
        }

        public void CommitValueModifications()
        {
            if (this.ConfigCategory != null)
            {
                foreach (ConfigCategory configCategory in this.ConfigCategory)
                {
                    configCategory.CommitValueModifications();
                }
            }
        }

        public void UndoValueModifications()
        {
            if (this.ConfigCategory != null)
            {
                foreach (ConfigCategory configCategory in this.ConfigCategory)
                {
                    configCategory.UndoValueModifications();
                }
            }
        }

        public SensorData GenerateSensorDataTemplate()
        {
            SensorData sensorData = new SensorData
            {
                ID = this.ID,
                ProdNo = this.ProdNo,
                ProdName = this.ProdName,
                SerialNo = this.SerialNo,
                Descr = this.Descr,
                NodeTypeID = this.NodeTypeID,
                NodeTypeIDSpecified = this.NodeTypeIDSpecified,
                ProtocolVer = RTOutSchema.Device.CurrentProtocolVersion,
                ProtocolVerSpecified = true,
                Parameters = new Parameters()
            };

            return sensorData;
        }

        public override string ToString()
        {
            return !string.IsNullOrEmpty(this.ID) ? this.ID : base.ToString();
        }

        public static NodeConfig CreateConfigSkeleton(string prodNo, string prodName, string serialNo, string description, bool isSensor, ENodeType nodeType, double configVersion)
        {
            NodeConfig nodeConfig = new NodeConfig();
            nodeConfig.ConfigCategory =
                new List<ConfigCategory>()
                {
                    new ConfigCategory() { ID = (int)EConfigType.FactoryMaintenance, Descr = "Factory Maintenance" },
                    new ConfigCategory() { ID = (int)EConfigType.UserMaintenance, Descr = "User Maintenance" },
                    new ConfigCategory() { ID = (int)EConfigType.SystemConfiguration, Descr = "System Configuration" },
                    new ConfigCategory() { ID = (int)EConfigType.DeploymentSettings, Descr = "Deployment Settings" },
                };

            string id = prodNo + "-" + serialNo;
            nodeConfig.Descr = description;
            nodeConfig.ID = id;
            nodeConfig.IsSensor = isSensor;
            nodeConfig.IsSensorSpecified = true;
            nodeConfig.ProdName = prodName;
            nodeConfig.ProdNo = prodNo;
            nodeConfig.SerialNo = serialNo;
            nodeConfig.ProtocolVer = Config.CurrentProtocolVersion;
            nodeConfig.NodeTypeID = (int)nodeType;
            nodeConfig.NodeTypeIDSpecified = true;
            nodeConfig.ConfigVer = configVersion;

            PropertyCategory factoryCat = new PropertyCategory()
            {
                ID = 0,
                Descr = "Mandatory"
            };

            factoryCat.Property = new List<Property>
            {
                new Property(0, "Product Name", "VT_BSTR", "R1", prodName),
                new Property(1, "Product Number", "VT_BSTR", "R1", prodNo),
                new Property(2, "Serial Number", "VT_I2", "R1", serialNo)
            };

            nodeConfig.GetConfigCategory(EConfigType.FactoryMaintenance).PropertyCategory = new List<PropertyCategory>() { factoryCat, };

            PropertyCategory userMaintenanceCat = new PropertyCategory()
            {
                ID = 0,
                Descr = "Mandatory"
            };

            userMaintenanceCat.Property = new List<Property>
            {
                new Property(0, "Node Description", "VT_BSTR", "R3W3", description),
            };

            nodeConfig.GetConfigCategory(EConfigType.UserMaintenance).PropertyCategory = new List<PropertyCategory> { userMaintenanceCat };

            return nodeConfig;
        }

        private ConfigCategory GetConfigCategory(int? id, string description)
        {
            ConfigCategory result = null;
            if (this.ConfigCategory != null)
            {
                result = this.ConfigCategory.FirstOrDefault(cc => ((id.HasValue && cc.ID == id.Value) || (description != null && cc.Descr != null && cc.Descr.ToLowerInvariant() == description.ToLowerInvariant())));
            }

            return result;
        }
    }
}
