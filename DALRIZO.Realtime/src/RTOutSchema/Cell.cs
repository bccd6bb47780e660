namespace DALRIZO.Realtime.RTOutSchema
{
	using System;

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.Runtime.Serialization.DataContractAttribute(Name = "Cell", Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTOutSchema", IsNullable = false)]
  [System.ComponentModel.DesignerCategory("code")]
  public class Cell : RTOutSchema.EntityBase<Cell>
  {

    private System.Collections.Generic.List<Parameter> pointField;

    private System.Collections.Generic.List<TimeSeries> timeSeriesField;

    private System.Collections.Generic.List<Vector> vectorField;

    private System.Collections.Generic.List<Spectrum> spectrumField;

    private int indexField = 0;

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlElementAttribute("Point", Order=0)]
    public System.Collections.Generic.List<Parameter> Point
    {
      get
      {
        return this.pointField;
      }
      set
      {
        this.pointField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlElementAttribute("TimeSeries", Order=1)]
    public System.Collections.Generic.List<TimeSeries> TimeSeries
    {
      get
      {
        return this.timeSeriesField;
      }
      set
      {
        this.timeSeriesField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlElementAttribute("Vector", Order=2)]
    public System.Collections.Generic.List<Vector> Vector
    {
      get
      {
        return this.vectorField;
      }
      set
      {
        this.vectorField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlElementAttribute("Spectrum", Order=3)]
    public System.Collections.Generic.List<Spectrum> Spectrum
    {
      get
      {
        return this.spectrumField;
      }
      set
      {
        this.spectrumField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public int Index
    {
      get
      {
        return this.indexField;
      }
      set
      {
        this.indexField = value;
      }
    }

    public void FormatValues(FormatDoubleDelegate formatValueDelegate)
    {
      if (Point != null)
      {
        foreach (Parameter parameter in Point)
        {
          parameter.FormatValues(formatValueDelegate);
        }
      }

      if (TimeSeries != null)
      {
        foreach (TimeSeries ts in TimeSeries)
        {
          ts.FormatValues(formatValueDelegate);
        }
      }

      if (Vector != null)
      {
        foreach (Vector vector in Vector)
        {
          vector.FormatValues(formatValueDelegate);
        }
      }

      if (Spectrum != null)
      {
        foreach (Spectrum spectrum in Spectrum)
        {
          spectrum.FormatValues(formatValueDelegate);
        }
      }
    }
  }
}
