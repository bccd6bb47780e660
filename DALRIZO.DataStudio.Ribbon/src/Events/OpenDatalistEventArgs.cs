/*
 * Carries the parameter series to open in a data list, plus optional start and end record times.
 */
using System;
using System.Collections.Generic;
using DALRIZO.DataStudio.Model;

namespace DALRIZO.DataStudio.Ribbon.Events
{
    public class OpenDatalistEventArgs : EventArgs
    {
        public IEnumerable<ParameterSeries> Series { get; set; }

        public DateTime? StartRecordTime { get; set; }

        public DateTime? EndRecordTime { get; set; }
    }
}
