/*
 * Wraps one dataset as an expanded tree item whose sensors appear as checkable wrappers. Each
 * wrapper's selection change is passed upward with this dataset attached, unless suppression is
 * switched on. Begin and End only set a plain flag, so callers must pair them.
 */
using System;
using System.Collections.ObjectModel;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public sealed class ParameterListDatasetViewModel : TreeListItem<DatasetViewModel>
    {
        private bool m_SuppressEventActive;

        public ParameterListDatasetViewModel(DatasetViewModel dataset)
            : base(dataset)
        {
            IsExpanded = true;
            // The factory runs for each sensor the collection wraps, so every sensor wrapper gets
            // the forwarding handler.
            Sensors = new ObservableViewModelCollection<CheckableSensorViewModel, SensorViewModel>(Item.Sensors, Factory);
        }

        public event EventHandler<ParameterSelectionChangedEventArgs> SelectionChanged;

        public ObservableCollection<CheckableSensorViewModel> Sensors { get; private set; }

        private void InvokeSelectionChanged(ParameterSelectionChangedEventArgs args)
        {
            // Attaches the sending dataset so listeners can tell which dataset a change came from.
            args.Dataset = this;
    
            // The local copy means a handler removed between the null check and the call cannot
            // cause a null invocation.
            EventHandler<ParameterSelectionChangedEventArgs> selectionChanged = SelectionChanged;

            if (selectionChanged != null)
            {
                selectionChanged(this, args);
            }
        }

        private void OnSelectionChanged(object sender, ParameterSelectionChangedEventArgs e)
        {
            if (!m_SuppressEventActive)
            {
                InvokeSelectionChanged(e);
            }
        }

        private CheckableSensorViewModel Factory(SensorViewModel s)
        {
            CheckableSensorViewModel checkableSensor = new CheckableSensorViewModel(s);
            checkableSensor.SelectionChanged += OnSelectionChanged;
            return checkableSensor;
        }

        public void BeginSuppressSelectionChangedEvent()
        {
            // This is a flag, not a counter: with nested Begin/End pairs, the inner End already
            // turns suppression off.
            m_SuppressEventActive = true;
        }

        public void EndSuppressSelectionChangedEvent()
        {
            m_SuppressEventActive = false;
        }
    }
}
