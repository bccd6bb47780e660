/*
 * Builds the rows of a grid of sensor readings: each row holds the value at one index from every
 * parameter series, and the series themselves are the column headers. Rows are created lazily the
 * first time Records or Completed is read. They are built on the calling thread and then copied
 * into the observable collection by a task on the UI scheduler, which Completed exposes. A
 * timestamp selects the nearest row, and selected values are passed on to the cell context menu.
 */
using DALRIZO.DataStudio.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using DALRIZO.DataStudio.ViewModels;
using DALRIZO.DataStudio.Utilities.Extensions;
using System;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class DataGridViewModel : NotificationObject, ICompleatable
    {
        private readonly IList<ParameterSeriesStrongReferenceWrapper> m_ParameterSessions;
        private readonly IApplicationResources m_ApplicationResources;
        private readonly IEnumerable<TagDefinition> m_Tags;
        private readonly CancellationToken m_Token;
        private ObservableCollection<SensorRecordViewModel> m_Records;
        private Task m_Compleated;
        private IEnumerable<SensorRecordViewModel> m_SelectedItems;

        public DataGridViewModel(IList<ParameterSeriesStrongReferenceWrapper> parameterSessions, IApplicationResources applicationResources,
                                 IEventAggregator eventAggregator, IEnumerable<TagDefinition> tags, CancellationToken token)
        {
            m_ParameterSessions = parameterSessions;
            m_ApplicationResources = applicationResources;
            m_Tags = tags;
            m_Token = token;
            // Headers keep the order of the sessions, which is also the order of values inside
            // each record, so columns and values line up by position.
            Headers = m_ParameterSessions.Select(p => p.Item).ToList();

            MenuViewModel = new CellContextMenuViewModel(m_Tags, Headers, eventAggregator, applicationResources);
        }

        public Task Completed
        {
            get
            {
                // GetRecords sets both the collection and the task, so whichever of Completed or
                // Records is read first starts the build once and later reads return the same
                // objects.
                if (m_Compleated == null)
                    GetRecords();
                return m_Compleated;
            }
        }

        public IList<ParameterSeries> Headers { get; private set; }

        public ObservableCollection<SensorRecordViewModel> Records
        {
            get
            {
                if (m_Records == null)
                    GetRecords();
                return m_Records;
            }
        }

        public CellContextMenuViewModel MenuViewModel { get; private set; }

        public IEnumerable<SensorRecordViewModel> SelectedItems
        {
            get { return m_SelectedItems; }
            set
            {
                if (m_SelectedItems == value)
                    return;
                m_SelectedItems = value;
                RaisePropertyChanged(() => SelectedItems);
            }
        }

        public void SetSelectedValue(DateTime timestamp)
        {
            SelectedItems = new[] { GetSelectionRecord(timestamp) };
        }

        private SensorRecordViewModel GetSelectionRecord(DateTime timestamp)
        {
            // Takes the first record at or after the cursor and the last record before it. These are the
            // two neighbours only while records are in ascending timestamp order.
            var nextRecord = m_Records.FirstOrDefault(s => s.Timestamp >= timestamp);
            var previousRecord = m_Records.LastOrDefault(s => s.Timestamp < timestamp);

            if (nextRecord != null && previousRecord != null)
            {
                var deltaToNext = (nextRecord.Timestamp - timestamp);
                var deltaToPrevious = (timestamp - previousRecord.Timestamp);

                // Example: a cursor at 10:00:05 with rows at 10:00:00 and 10:00:08 gives 5 s back
                // and 3 s ahead, so the later row wins; equal distances also pick the later row.
                if (deltaToNext > deltaToPrevious)
                    return previousRecord;
                else
                    return nextRecord;
            }

            // At either end of the data only one neighbour exists; with no records both are null
            // and null is returned.
            return nextRecord ?? previousRecord;
        }

        public void SetSelectedValues(IEnumerable<ISelectable> values)
        {
            MenuViewModel.SetParameterValues(values);
            // Raising the change makes bindings re-read the menu even though the instance is the
            // same.
            RaisePropertyChanged(() => MenuViewModel);
        }

        private void GetRecords()
        {
            if (m_Records == null)
            {
                // The empty collection is announced at once so bindings can attach before rows
                // arrive.
                m_Records = new ObservableCollection<SensorRecordViewModel>();
                RaisePropertyChanged(() => Records);
            }
            m_Compleated = CreateRecords();
            RaisePropertyChanged(() => Completed);
        }

        private Task CreateRecords()
        {
            var records = new List<SensorRecordViewModel>();
            // The row count is the length of the longest series, re-evaluated on every pass; Max
            // throws InvalidOperationException when there are no sessions.
            for (var i = 0; i < m_ParameterSessions.Max(p => p.Item.Values.Values.Count); i++)
            {
                // On cancellation no rows are copied and the collection keeps its current
                // contents.
                if (m_Token.IsCancellationRequested)
                    return Task.Factory.CompletedTask();
                var index = i;
                // Series shorter than the longest give the default value past their end, so every
                // row has one slot per header; series of 3 and 5 values give 5 rows, with rows 3
                // and 4 empty in the first slot.
                List<ParameterValueModelBase> parameters = m_ParameterSessions.Select(parameter => parameter.Item.Values.Values.ElementAtOrDefault(index)).ToList();
                records.Add(new SensorRecordViewModel(parameters));
            }

            // Changes to the ObservableCollection run on the UI task scheduler from the
            // application resources; a token cancelled before the task starts keeps the copy from
            // running.
            return Task.Factory.StartNew(() =>
                {
                    m_Records.Clear();
                    foreach (var record in records)
                        m_Records.Add(record);
                }, m_Token, TaskCreationOptions.None, m_ApplicationResources.UiTaskScheduler);
        }
    }
}
