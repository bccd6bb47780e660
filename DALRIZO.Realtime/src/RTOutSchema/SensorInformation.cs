namespace DALRIZO.Realtime.RTOutSchema
{
  using System;
  using System.Linq;
  using System.Collections.Generic;
  
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.Runtime.Serialization.DataContractAttribute(Name = "SensorInformation", Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTOutSchema", IsNullable = false)]
  [System.ComponentModel.DesignerCategory("code")]
  public class SensorInformation : RTOutSchema.EntityBase<SensorInformation>
  {

    private List<SensorInfo> sensorInfoField;

    private List<SensorDependency> sensorDependenciesField;

    private List<ConnectionInterface> connectionInterfacesField;

    private System.DateTime timeField;

    private bool timeFieldSpecified;

    public int GetSensorDependencyId(string sensorId)
    {
      if (this.SensorDependencies == null)
      {
        return -1;
      }

      var sd = this.SensorDependencies.FirstOrDefault(val => val.Sensors != null && val.Sensors.Any(id => id == sensorId));
      if (sd != null)
      {
        return sd.ID;
      }

      return -1;
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlElementAttribute("SensorInfo", Order = 0)]
    public List<SensorInfo> SensorInfo
    {
      get
      {
        return this.sensorInfoField;
      }
      set
      {
        this.sensorInfoField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlArrayAttribute(Order = 1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("SensorDependency", IsNullable = false)]
    public List<SensorDependency> SensorDependencies
    {
      get
      {
        return this.sensorDependenciesField;
      }
      set
      {
        this.sensorDependenciesField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
    [System.Xml.Serialization.XmlArrayItemAttribute("ConnectionInterface", IsNullable = false)]
    public List<ConnectionInterface> ConnectionInterfaces
    {
      get
      {
        return this.connectionInterfacesField;
      }
      set
      {
        this.connectionInterfacesField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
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

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool TimeSpecified
    {
      get
      {
        return this.timeFieldSpecified;
      }
      set
      {
        this.timeFieldSpecified = value;
      }
    }
  }
}
