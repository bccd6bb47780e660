/*
 * View model for a time plot: holds the plotted series wrappers and a cursor description that
 * raises PropertyChanged on every set, and turns ExportImage calls into an ExportToFile event for
 * whatever has subscribed.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Model
{
    public class TimePlotViewModel : NotificationObject
    {
        private string m_CursorDescription;

        public TimePlotViewModel()
        {
            DataSeries = new List<ParameterSeriesStrongReferenceWrapper>();
        }

        public IList<ParameterSeriesStrongReferenceWrapper> DataSeries { get; set; }

        public string CursorDescription
        {
            get { return m_CursorDescription; }
            set
            {
                m_CursorDescription = value;
                RaisePropertyChanged(() => CursorDescription);
            }
        }

        public void ExportImage()
        {
            InvokeExportToFile();
        }

        /// <summary>
        /// Internal event carrying the list of active statistical lines, each given as a type and a
        /// group number.
        /// </summary>
        internal event EventHandler<StatisticsChangedEventArgs> StatisticalSelectionChanged;

        public event EventHandler<EventArgs> ExportToFile;

        private void InvokeStatisticalSelectionChanged(StatisticsChangedEventArgs e)
        {
            // The handler is copied to a local before the null check so an unsubscribe on another
            // thread between check and call cannot cause a null invocation; with no subscribers
            // nothing happens.
            EventHandler<StatisticsChangedEventArgs> handler = StatisticalSelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void InvokeExportToFile()
        {
            EventHandler<EventArgs> handler = ExportToFile;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
    }

    class StatisticsChangedEventArgs : EventArgs
    {
        public IList<StatisticalLine> ActiveStatitics { get; set; }
    }

    class StatisticalLine
    {
        public StatistcalType Type { get; set; }

        public int Group { get; set; }
    }
}
