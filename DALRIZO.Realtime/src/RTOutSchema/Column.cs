namespace DALRIZO.Realtime.RTOutSchema
{
	using System;

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.Runtime.Serialization.DataContractAttribute(Name = "Column", Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dalrizo.no/RTOutSchema")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalrizo.no/RTOutSchema", IsNullable = false)]
  [System.ComponentModel.DesignerCategory("code")]
  public class Column : RTOutSchema.EntityBase<Column>
  {

    private int statusCodeField;

    private bool statusCodeFieldSpecified;

    private CellAttributes cellAttributesField;

    private System.Collections.Generic.List<Cell> cellField;

    private int indexField = 0;

    private bool surfaceReferredField;

    private bool surfaceReferredFieldSpecified;

    private double columnStartField;

    private bool columnStartFieldSpecified;

    private double cellSizeField;

    private bool cellSizeFieldSpecified;

    private int numCellsField;

    private bool numCellsFieldSpecified;

    private double cellOverlapField;

    private bool cellOverlapFieldSpecified;			

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    [System.Runtime.Serialization.DataMemberAttribute]
    public int StatusCode
    {
      get
      {
        return this.statusCodeField;
      }
      set
      {
        this.statusCodeField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool StatusCodeSpecified
    {
      get
      {
        return this.statusCodeFieldSpecified;
      }
      set
      {
        this.statusCodeFieldSpecified = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    [System.Runtime.Serialization.DataMemberAttribute]
    public CellAttributes CellAttributes
    {
      get
      {
        return this.cellAttributesField;
      }
      set
      {
        this.cellAttributesField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute("Cell", Order=2)]
    [System.Runtime.Serialization.DataMemberAttribute]
    public System.Collections.Generic.List<Cell> Cell
    {
      get
      {
        return this.cellField;
      }
      set
      {
        this.cellField = value;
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

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public bool SurfaceReferred
    {
      get
      {
        return this.surfaceReferredField;
      }
      set
      {
        this.surfaceReferredField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool SurfaceReferredSpecified
    {
      get
      {
        return this.surfaceReferredFieldSpecified;
      }
      set
      {
        this.surfaceReferredFieldSpecified = value;
      }
    }

    [System.Xml.Serialization.XmlAttributeAttribute]
    [System.Runtime.Serialization.DataMemberAttribute]
    public double ColumnStart
    {
      get
      {
        return this.columnStartField;
      }
      set
      {
        this.columnStartField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool ColumnStartSpecified
    {
      get
      {
        return this.columnStartFieldSpecified;
      }
      set
      {
        this.columnStartFieldSpecified = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public double CellSize
    {
      get
      {
        return this.cellSizeField;
      }
      set
      {
        this.cellSizeField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool CellSizeSpecified
    {
      get
      {
        return this.cellSizeFieldSpecified;
      }
      set
      {
        this.cellSizeFieldSpecified = value;
      }
    }

    [System.Xml.Serialization.XmlAttributeAttribute]
    [System.Runtime.Serialization.DataMemberAttribute]
    public int NumCells
    {
      get
      {
        return this.numCellsField;
      }
      set
      {
        this.numCellsField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool NumCellsSpecified
    {
      get
      {
        return this.numCellsFieldSpecified;
      }
      set
      {
        this.numCellsFieldSpecified = value;
      }
    }

    [System.Xml.Serialization.XmlAttributeAttribute]
    [System.Runtime.Serialization.DataMemberAttribute]
    public double CellOverlap
    {
      get
      {
        return this.cellOverlapField;
      }
      set
      {
        this.cellOverlapField = value;
      }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    [System.Xml.Serialization.XmlIgnore]
    public bool CellOverlapSpecified
    {
      get
      {
        return this.cellOverlapFieldSpecified;
      }
      set
      {
        this.cellOverlapFieldSpecified = value;
      }
    }

    public Column()
    {
    }

    /// <summary>
    /// Constructor for creation of a simple Test-Column.
    /// The minimal amount of Attributes that need to be set (otherwise the generated XML will be rejected): 
    /// index, surfaceReferred, columnStart, cellSize, numCells, cellOverlap.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="surfaceReferred"></param>
    /// <param name="columnStart"></param>
    /// <param name="cellSize"></param>
    /// <param name="numCells"></param>
    /// <param name="cellOverlap"></param>
    public Column(int index, bool surfaceReferred, double columnStart, double cellSize, int numCells, double cellOverlap)
    {
      Index = index;
      SurfaceReferredSpecified = true;
      SurfaceReferred = surfaceReferred;
      ColumnStartSpecified = true;
      ColumnStart = columnStart;
      CellSizeSpecified = true;
      CellSize = cellSize;
      NumCellsSpecified = true;
      NumCells = numCells;
      CellOverlapSpecified = true;
      CellOverlap = cellOverlap;
    }

    public void FormatValues(FormatDoubleDelegate formatValueDelegate)
    {
      if (cellField != null)
      {
        foreach (Cell cell in cellField)
        {
          cell.FormatValues(formatValueDelegate);
        }
      }
    }
    
  }
}
