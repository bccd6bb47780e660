/*
 * Carries the parameter, sensor and dataset view models of a parameter selection change as
 * settable properties, each null unless assigned.
 */
using System;
using DALRIZO.DataStudio.Model;
namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class ParameterSelectionChangedEventArgs : EventArgs
    {
        public CheckableParameterSeriesViewModel Parameter { get; set; }
        public CheckableSensorViewModel Sensor { get; set; }
        public ParameterListDatasetViewModel Dataset { get; set; }
    }
}
