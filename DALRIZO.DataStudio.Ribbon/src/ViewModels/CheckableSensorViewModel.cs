/*
 * Wraps a sensor as a tri-state checkable tree node whose checked state is computed from its
 * parameter series children rather than stored. Each child view model is made by Factory, which
 * subscribes to its PropertyChanged. Any change in a child re-raises IsChecked and fires
 * SelectionChanged with that child and this sensor. Setting a definite IsChecked pushes the value
 * down to every child.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public sealed class CheckableSensorViewModel : TreeListItem<SensorViewModel>
    {
        public CheckableSensorViewModel(SensorViewModel sensor) : base(sensor)
        {
            this.IsExpanded = true;
            // The child collection is built from sensor.Parameters through Factory, so each
            // wrapped series carries the subscription.
            this.Parameters = new ObservableViewModelCollection<CheckableParameterSeriesViewModel, ParameterSeries>(sensor.Parameters, this.Factory);
        }

        private CheckableParameterSeriesViewModel Factory(ParameterSeries p)
        {
            var result = new CheckableParameterSeriesViewModel(p);
            result.PropertyChanged += this.OnPropertyChanged;
            return result;
        }

        public override bool? IsChecked
        {
            get
            {
                // Returns false when there are no parameters or none is checked, and a child whose
                // state is null counts as unchecked. For example, children {true, false} give
                // null, and {true, true} give true.
                if (this.Parameters.IsEmpty() || this.Parameters.All(p => !p.IsChecked.GetValueOrDefault()))
                    return false;

                if (this.Parameters.All(p => p.IsChecked.GetValueOrDefault()))
                    return true;

                return null;
            }
            set
            {
                // A null value leaves the children unchanged but still raises the notification, so
                // bound views re-read the computed state.
                if (value.HasValue && value.HasValue)
                {
                    foreach (var param in this.Parameters)
                    {
                        param.IsChecked = value.Value;
                    }
                }

                this.RaisePropertyChanged(() => this.IsChecked);
            }
        }

        public ObservableCollection<CheckableParameterSeriesViewModel> Parameters { get; set; }

        /// <summary>
        /// Any property change of a child, not only IsChecked, raises both the notification and the
        /// event.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged(() => this.IsChecked);

            var changedParameter = sender as CheckableParameterSeriesViewModel;

            this.InvokeSelectionChanged(changedParameter);
        }

        private void InvokeSelectionChanged(CheckableParameterSeriesViewModel p)
        {
            var handler = this.SelectionChanged;

            if (handler != null)
                handler(this, new ParameterSelectionChangedEventArgs { Parameter = p, Sensor = this });
        }

        public event EventHandler<ParameterSelectionChangedEventArgs> SelectionChanged;
    }
}
