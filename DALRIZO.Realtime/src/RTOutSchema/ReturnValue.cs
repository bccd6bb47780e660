namespace DALRIZO.Realtime.RTOutSchema
{
	using System;
	
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.Runtime.Serialization.DataContractAttribute(Name = "ReturnValue", Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTOutSchema", IsNullable = false)]
  [System.ComponentModel.DesignerCategory("code")]
  public class ReturnValue : RTOutSchema.EntityBase<ReturnValue>
  {
    private int idField;
    
    private string typeField;

    private string descrField;
    
    private string valueField;

    public ReturnValue()
    {
    }

    /// <summary>
    /// Creates a return value with the given properties.
    /// </summary>
    /// <param name="id">Parameter ID or index.</param>
    /// <param name="descr">Human readable description of a param.</param>
    /// <param name="type">Data Type.</param>
    /// <param name="value">Param Value.</param>
    public ReturnValue(int id, string descr, string type, string value)
    {
      this.ID = id;
      this.Descr = descr;
      this.Type = type;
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
    [System.Xml.Serialization.XmlTextAttribute()]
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
