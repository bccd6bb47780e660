/*
 * Event argument types that carry a tag definition, its level, the affected parameter series and
 * an action. The record-number variant adds a set of record numbers and a from/to record range.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.ViewModels;

namespace DALRIZO.DataStudio.Ribbon.Events
{
  public abstract class TagValuesEventArgsBase : EventArgs
  {
    public ETagLevel TagLevel { get; set; }
    public IEnumerable<ParameterSeries> Series { get; set; }
    public TagDefinition Tag { get; set; }
    public ETagAction Action { get; set; }
  }

  public class TagValuesBetweenRecordsByRecordNumberEventArgs : TagValuesEventArgsBase
  {
    public IEnumerable<long> RecordNumbers{ get; set; }

    public long FromRecordNumber { get; set; }
    public long ToRecordNumber { get; set; }
  }
}
