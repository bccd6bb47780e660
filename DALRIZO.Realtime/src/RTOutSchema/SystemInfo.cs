namespace DALRIZO.Realtime.RTOutSchema
{
  using System;
  
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.233")]
  [System.Runtime.Serialization.DataContractAttribute(Name = "SystemInfo", Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTOutSchema", IsNullable = false)]
  [System.ComponentModel.DesignerCategory("code")]
  public class SystemInfo : RTOutSchema.EntityBase<SystemInfo>
  {
    private int idField;

    private string descrField;

    private string typeField;

    private string formatField;

    private string unitField;

    private string rangeMinField;

    private string rangeMaxField;

    private string valueField;

    public SystemInfo()
    {
    }

    public SystemInfo(RTOutSchema.ESystemParameter id, string description, string value)
    {
      this.ID = (int)id;
      this.Descr = description;
      this.Value = value;
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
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

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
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
    
    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public string Type
    {
      get
      {
        return this.typeField;
      }
      set
      {
        this.typeField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public string Format
    {
      get
      {
        return this.formatField;
      }
      set
      {
        this.formatField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public string Unit
    {
      get
      {
        return this.unitField;
      }
      set
      {
        this.unitField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public string RangeMin
    {
      get
      {
        return this.rangeMinField;
      }
      set
      {
        this.rangeMinField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public string RangeMax
    {
      get
      {
        return this.rangeMaxField;
      }
      set
      {
        this.rangeMaxField = value;
      }
    }

    [System.Xml.Serialization.XmlTextAttribute()]
    [System.Runtime.Serialization.DataMemberAttribute]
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
  }
}
