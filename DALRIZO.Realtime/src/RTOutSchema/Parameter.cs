namespace DALRIZO.Realtime.RTOutSchema
{
  using System;
  using System.Linq;
  using System.Text;
  using System.Globalization;
  
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.Runtime.Serialization.DataContractAttribute(Name = "Parameter", Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlRootAttribute("Point", Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
  [System.ComponentModel.DesignerCategory("code")]
  public class Parameter : RTOutSchema.EntityBase<Parameter>
  {
    [NonSerialized]
    private Status m_Status;

    private int statusCodeField;

    private bool statusCodeFieldSpecified;

    private double timeOffsetField;

    private bool timeOffsetFieldSpecified;

    private string valueField;

    private string idField;

    private string descrField;

    private string typeField;

    private string formatField;

    private string unitField;

    private string rangeMinField;

    private string rangeMaxField;

    private bool disabledField;

    private bool disabledFieldSpecified;

    private bool timeOffsetSupportField;

    private bool timeOffsetSupportFieldSpecified;

    /// <summary>
    /// Status Information for the measured value. The status code 0 is reserved for a good measured value.
    /// All other values indicate that the measured value is not reliable.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public Status Status
    {
      get
      {
        if (m_Status == null)
        {
          if (this.StatusCodeSpecified)
          {
            m_Status = Status.CodeIsDefined(this.StatusCode) ? Status.GetByCode(this.StatusCode) : Status.Unknown;
          }
          else
          {
            m_Status = Status.Ok;
          }
        }

        return m_Status;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    [System.Runtime.Serialization.DataMemberAttribute]
    public int StatusCode
    {
      get
      {
        return statusCodeField;
      }
      set
      {
        statusCodeField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool StatusCodeSpecified
    {
      get
      {
        return statusCodeFieldSpecified;
      }
      set
      {
        statusCodeFieldSpecified = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public double TimeOffset
    {
      get
      {
        return timeOffsetField;
      }
      set
      {
        timeOffsetField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool TimeOffsetSpecified
    {
      get
      {
        return timeOffsetFieldSpecified;
      }
      set
      {
        timeOffsetFieldSpecified = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    [System.Runtime.Serialization.DataMemberAttribute]
    public string Value
    {
      get
      {
        return valueField;
      }
      set
      {
        valueField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public string ID
    {
      get
      {
        return idField;
      }
      set
      {
        idField = value;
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

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public bool Disabled
    {
      get
      {
        return this.disabledField;
      }
      set
      {
        this.disabledField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool DisabledSpecified
    {
      get
      {
        return this.disabledFieldSpecified;
      }
      set
      {
        this.disabledFieldSpecified = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public bool TimeOffsetSupport
    {
      get
      {
        return this.timeOffsetSupportField;
      }
      set
      {
        this.timeOffsetSupportField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool TimeOffsetSupportSpecified
    {
      get
      {
        return this.timeOffsetSupportFieldSpecified;
      }
      set
      {
        this.timeOffsetSupportFieldSpecified = value;
      }
    }

    public void FormatValues(FormatDoubleDelegate formatValueDelegate)
    {
      if (string.IsNullOrEmpty(Value) || string.IsNullOrEmpty(Format))
      {
        return;
      }

      if (Value.Contains(';'))
      {
        FormatListValue(formatValueDelegate);
      }
      else
      {
        FormatSingleValue(formatValueDelegate);
      }
    }

    private void FormatSingleValue(FormatDoubleDelegate formatValueDelegate)
    {
      // Only format the value as double not a string.
      double val;
      if (Double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
      {
        Value = formatValueDelegate(val, Format);
      }
    }

    private void FormatListValue(FormatDoubleDelegate formatValueDelegate)
    {
      string[] values = Value.Split(';');

      if (values.Length < 1)
      {
        return;
      }
      
      var sb = new StringBuilder();
      
      foreach (var singelValue in values)
      {
        // Only format the value as double not a string.
        double val;
        var str = Double.TryParse(singelValue, NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? formatValueDelegate(val, Format) : singelValue;
        sb.Append(str+';');
      }
      
      if (sb.Length > 0)
      {
        Value = sb.ToString(0, sb.Length - 1);
      }
    }

    /// <summary>
    /// This method is no longer in use. Serialize and deserialize the object instead.
    /// </summary>
    /// <param name="bDiscardOptionalAttributes">Indicates if optional field should be omitted.</param>
    /// <returns>Null</returns>
    [Obsolete ("This method is no longer in use. Serialize and deserialize the object instead.", true)] 
    public Parameter Clone(bool bDiscardOptionalAttributes)
    {
      return null;
    }
  }
}
