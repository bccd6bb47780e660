/*
 * Lists the project's datasets as trees of checkable sensors and parameters, and turns check
 * changes into a loaded selection. Selection events from each dataset wrapper are raised again on
 * a private event. They are throttled to 200 ms, moved to the dispatcher, and reduced to the
 * currently checked parameter series after the subclass rules are applied. Those rules can forbid
 * mixing multi and point series, or checking more than one dataset. UpdateSelection cancels any
 * earlier run, waits for every series' values on the UI scheduler, builds statistics, then calls
 * the abstract ParameterSelectedChanged and clears Loading. Unchecking done in code runs under
 * event suppression, so it does not feed back into this pipeline.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public abstract class ParameterListingViewModelBase : TabViewModel
    {
        private bool m_StatisticsExpanderOpen;
        private bool m_PlotLoading;
        private DatasetDataStatisticsViewModel m_Statistics;
        private CancellationTokenSource m_CancellationTokenSource;
        private List<ParameterValues> m_StrongReferenceToParameterValues;
        private readonly IEnumerable<IPointStatisticProvider> m_StatisticProviders;
        protected IApplicationResources ApplicationResources;
        private readonly IExceptionHandler m_ExceptionHandler;
        protected readonly ProjectViewModel Project;
        private bool m_ParameterExpanderOpen = true;
        /// <summary>
        /// Stored by SetSelection for subclasses; a null timestamp replaces any earlier one.
        /// </summary>
        protected DateTime? m_JumpTimestamp = null;

        protected ParameterListingViewModelBase(ProjectViewModel project, IEnumerable<IPointStatisticProvider> statisticProviders,
            IApplicationResources applicationResources, IExceptionHandler exceptionHandler)
        {
            Project = project;
            m_StatisticProviders = statisticProviders;
            m_StatisticProviders = statisticProviders;
            ApplicationResources = applicationResources;
            m_ExceptionHandler = exceptionHandler;
            // Factory runs for each wrapped dataset, subscribing to its property changes and to
            // its selection events.
            Dataset = new ObservableViewModelCollection<ParameterListDatasetViewModel, DatasetViewModel>(Project.Datasets, Factory);

            // Errors from selection or loading are passed to the exception handler instead of
            // escaping the subscriber.
            GetDatasetChangedObservable().ObserveOnDispatcher().Subscribe(aObj => { try { var selectedParameters = GetSelectedParameters(aObj.EventArgs); UpdateSelection(selectedParameters); } catch (Exception e) { m_ExceptionHandler.Handle(e, e.Message, ""); } });
        }

        public bool Loading
        {
            get { return m_PlotLoading; }
            protected set
            {
                m_PlotLoading = value;
                RaisePropertyChanged(() => Loading);
            }
        }

        public bool ParameterExpanderOpen
        {
            get { return m_ParameterExpanderOpen; }
            set
            {
                if (m_ParameterExpanderOpen == value)
                    return;

                m_ParameterExpanderOpen = value;
                RaisePropertyChanged(() => ParameterExpanderOpen);
            }
        }

        public bool StatisticsExpanderOpen
        {
            get { return m_StatisticsExpanderOpen; }
            set
            {
                if (m_StatisticsExpanderOpen == value)
                    return;

                m_StatisticsExpanderOpen = value;
                RaisePropertyChanged(() => StatisticsExpanderOpen);
            }
        }

        public DatasetDataStatisticsViewModel Statistics
        {
            get { return m_Statistics; }
            private set
            {
                m_Statistics = value;
                RaisePropertyChanged(() => Statistics);
            }
        }

        public ObservableCollection<ParameterListDatasetViewModel> Dataset { get; private set; }

        public abstract bool AllowMultipleDatasets { get; }
        public abstract bool AllowCheckSensor { get; }
        public abstract bool AllowMultiAndPointSeriesSelectionMix { get; }

        private ObservableCollection<CheckableTagViewModel> m_Tags;
        public ObservableCollection<CheckableTagViewModel> Tags
        {
            get { return m_Tags; }
            private set { m_Tags = value; }
        }

        public Task UpdateSelection(IEnumerable<ParameterSeries> parameterSessions)
        {
            Loading = true;

            // Cancelling the earlier run stops its token-bound steps. The middle ContinueWith
            // takes no token, so it still runs and passes the cancelled token to
            // ParameterSelectedChanged. The last step is skipped, leaving Loading to the newer
            // call.
            if (m_CancellationTokenSource != null)
            {
                m_CancellationTokenSource.Cancel();
                m_CancellationTokenSource.Dispose();
            }

            m_CancellationTokenSource = new CancellationTokenSource();

            CancellationToken token = m_CancellationTokenSource.Token;

            // An empty selection is reported to the subclass at once, with no waiting and no new
            // statistics.
            if (!parameterSessions.Any())
            {
                ParameterSelectedChanged(parameterSessions, token);
                Loading = false;
                return Task.Factory.CompletedTask();
            }

            // Holds the Completed task of every series, finished or not.
            Task<ParameterValues>[] completedTasks = GetParameterSeriesCompletedTasks(parameterSessions);

            if (completedTasks.Length == 0)
            {
                Loading = false;
                return Task.Factory.CompletedTask();
            }

            // Runs on the UI scheduler once every task has finished, unless the token was
            // cancelled first.
            return
                Task.Factory.ContinueWhenAll(completedTasks, t => WhenAllParameterSeriesCompletedTask(t, parameterSessions), token,
                    TaskContinuationOptions.None, ApplicationResources.UiTaskScheduler)
                    .ContinueWith(t =>
                    {
                        m_ExceptionHandler.LogTaskException(t);
                        ParameterSelectedChanged(parameterSessions, token);
                    })
                    .ContinueWith(t =>
                    {
                        m_ExceptionHandler.LogTaskException(t);
                        Loading = false;
                    }, token, TaskContinuationOptions.NotOnCanceled, ApplicationResources.UiTaskScheduler);
        }

        private Task<ParameterValues>[] GetParameterSeriesCompletedTasks(IEnumerable<ParameterSeries> parameterSessions)
        {
            IEnumerable<ParameterValues> values = from p in parameterSessions
                                                  where p.Completed.IsCompleted
                                                  select p.Values;

            // Keeps the values of already finished series in a field so they stay referenced while
            // the rest load.
            m_StrongReferenceToParameterValues = values.ToList();

            return parameterSessions.Select(p => p.Completed).ToArray();
        }

        private void WhenAllParameterSeriesCompletedTask(Task<ParameterValues>[] t, IEnumerable<ParameterSeries> parameterSessions)
        {
            m_ExceptionHandler.LogTaskException(t);

            // Result rethrows if any task faulted. That fault reaches the next continuation, which
            // logs it and still calls ParameterSelectedChanged, but Statistics is then not
            // replaced.
            m_StrongReferenceToParameterValues = t.Select(a => a.Result).ToList();

            Statistics = new DatasetDataStatisticsViewModel(parameterSessions, m_StatisticProviders);
        }

        protected abstract void ParameterSelectedChanged(IEnumerable<ParameterSeries> parameterSessions, CancellationToken token);

        public void SetSelection(IEnumerable<ParameterSeries> parameterSeries, DateTime? timestamp)
        {
            // Unchecking runs with events suppressed; the checks set below run outside
            // suppression.
            UncheckAll();

            // Matching uses the default equality of ParameterSeries against each parameter's Item.
            foreach (CheckableParameterSeriesViewModel p in Dataset.SelectMany(ds => ds.Sensors).SelectMany(s => s.Parameters).Where(p => parameterSeries.Contains(p.Item)))
            {
                p.IsChecked = true;
            }

            m_JumpTimestamp = timestamp;
        }

        private IObservable<EventPattern<ParameterSelectionChangedEventArgs>> GetDatasetChangedObservable()
        {
            // Throttle passes only the last event after 200 ms of quiet. For example, three
            // checkbox changes 50 ms apart give one update 200 ms after the third. It emits on a
            // timer thread, hence ObserveOnDispatcher in the constructor.
            return Observable.FromEventPattern<EventHandler<ParameterSelectionChangedEventArgs>, ParameterSelectionChangedEventArgs>(
                h => SelectionChanged += h,
                h => SelectionChanged -= h).Throttle(TimeSpan.FromMilliseconds(200));
        }

        private void UncheckAllMultiSeries()
        {
            SuppressSelectionChangedEventForAction(
                () =>
                {
                    foreach (CheckableParameterSeriesViewModel p in Dataset.SelectMany(ds => ds.Sensors).SelectMany(s => s.Parameters).Where(p => p.Item is ParameterMultiSeries))
                    {
                        p.IsChecked = false;
                    }
                });
        }

        private event EventHandler<ParameterSelectionChangedEventArgs> SelectionChanged;

        private void ParameterListDatasetViewModelSelectionChanged(object sender, ParameterSelectionChangedEventArgs e)
        {
            InvokeSelectionChanged(e);
        }

        private void InvokeSelectionChanged(ParameterSelectionChangedEventArgs eventArgs)
        {
            EventHandler<ParameterSelectionChangedEventArgs> selectionChanged = SelectionChanged;

            if (selectionChanged != null)
            {
                selectionChanged(this, eventArgs);
            }
        }

        private ParameterListDatasetViewModel Factory(DatasetViewModel datasetViewModel)
        {
            datasetViewModel.PropertyChanged += DatasetPropertyChanged;

            ParameterListDatasetViewModel dataset = new ParameterListDatasetViewModel(datasetViewModel);

            dataset.SelectionChanged += ParameterListDatasetViewModelSelectionChanged;

            return dataset;
        }

        /// <summary>
        /// Name-related changes refresh the header; any other property name is raised again on this
        /// view model unchanged.
        /// </summary>
        private void DatasetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Alias":
                case "Name":
                case "DisplayName":
                    UpdateMultiLineHeader();
                    break;
                default:
                    RaisePropertyChanged(e.PropertyName);
                    break;
            }
        }

        private IEnumerable<ParameterSeries> GetSelectedParameters(ParameterSelectionChangedEventArgs eventArg)
        {
            // Only the last event that survives the throttle decides which kind stays. If a multi
            // series changed, every point series is unchecked; otherwise every multi series is.
            if (!AllowMultiAndPointSeriesSelectionMix)
            {
                if (eventArg.Parameter.Item is ParameterMultiSeries)
                    UncheckAllPointSeries();
                else
                    UncheckAllMultiSeries();
            }

            if (!AllowMultipleDatasets)
            {
                // With a single dataset allowed, every sensor outside the dataset that raised the
                // event is unchecked, compared by the wrapper's Equals.
                Action action = () =>
                {
                    var otherDatasets = Dataset.Where(d => !d.Equals(eventArg.Dataset));
                    foreach (CheckableSensorViewModel s in otherDatasets.SelectMany(ds => ds.Sensors))
                    {
                        s.IsChecked = false;
                    }
                };

                SuppressSelectionChangedEventForAction(action);
            }

            // The sequence is lazy and reads IsChecked each time it is enumerated, and
            // UpdateSelection enumerates it more than once. A null IsChecked counts as unchecked.
            return Dataset.SelectMany(d => d.Sensors.SelectMany(s => s.Parameters).Where(p => p.IsChecked.GetValueOrDefault()).Select(p => p.Item));
        }

        private void UncheckAllPointSeries()
        {
            SuppressSelectionChangedEventForAction(
                () =>
                {
                    foreach (CheckableParameterSeriesViewModel p in Dataset.SelectMany(ds => ds.Sensors).SelectMany(s => s.Parameters).Where(p => !(p.Item is ParameterMultiSeries)))
                    {
                        p.IsChecked = false;
                    }
                });
        }

        private void UncheckAll()
        {
            SuppressSelectionChangedEventForAction(
                () =>
                {
                    foreach (CheckableParameterSeriesViewModel p in Dataset.SelectMany(ds => ds.Sensors).SelectMany(s => s.Parameters))
                    {
                        p.IsChecked = false;
                    }
                });
        }

        private void SuppressSelectionChangedEventForAction(Action actionThatCausesUnwantedSelectionChangedEvents)
        {
            // A snapshot, so that the same datasets receive both Begin and End even if the
            // collection changes during the action.
            var disableDatasets = Dataset.ToList();

            try
            {
                disableDatasets.ForEach(d => d.BeginSuppressSelectionChangedEvent());

                actionThatCausesUnwantedSelectionChangedEvents();
            }
            finally
            {
                // Runs even when the action throws, so no dataset is left with its events
                // silenced.
                disableDatasets.ForEach(d => d.EndSuppressSelectionChangedEvent());
            }
        }
    }
}
