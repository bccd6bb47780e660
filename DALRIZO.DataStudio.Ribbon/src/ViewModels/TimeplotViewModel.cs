/*
 * Drives a closable Timeplot tab. When the selected parameter series change, it waits for any
 * series still loading, then builds a chart view model through one of two injected factories:
 * array charts for multi-series, ordinary charts otherwise. Two tag lists built from the project's
 * tags act as exclude and include filters, and checking a tag refreshes both headings and pushes
 * the checked tags into the current chart. Selection holds the current chart and is null while
 * data loads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Images;
using DALRIZO.DataStudio.Utilities.Classes;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class TimeplotViewModel : ParameterListingViewModelBase
    {
        private bool m_IsTagListOpen;
        private readonly IAvailableFeatures m_AvailableFeatures;
        /// <summary>
        /// Builds ordinary charts from the wrapped series plus the project's tag definitions.
        /// </summary>
        private readonly Func<IList<ParameterSeriesStrongReferenceWrapper>, IEnumerable<TagDefinition>, ChartViewModel> m_ChartViewModelFactory;
        /// <summary>
        /// Builds array-value charts, used when the first selected series is a
        /// ParameterMultiSeries.
        /// </summary>
        private readonly Func<IList<ParameterSeriesStrongReferenceWrapper>, ArrayValueChartViewModel> m_ArrayChartViewModelFactory; 

        public TimeplotViewModel(ProjectViewModel project, IEnumerable<IPointStatisticProvider> statisticProviders, 
            IAvailableFeatures availableFeatures, IApplicationResources applicationResources, IExceptionHandler exceptionHandler,
            Func<IList<ParameterSeriesStrongReferenceWrapper>, IEnumerable<TagDefinition>, ChartViewModel> chartViewModelFactory,
            Func<IList<ParameterSeriesStrongReferenceWrapper>, ArrayValueChartViewModel> arrayChartViewModelFactory)
            : base(project, statisticProviders, applicationResources, exceptionHandler)
        {
            m_ChartViewModelFactory = chartViewModelFactory;
            m_ArrayChartViewModelFactory = arrayChartViewModelFactory;
            m_AvailableFeatures = availableFeatures;
            Header = "Timeplot";
            Closeable = true;
            ImageSource = ImageUri.GetImageUri("48x48/LineChart48x48.png");
            ParameterExpanderOpen = true;
            // Both lists are built from project.Tags through CheckableTagFactory, which creates a
            // new item per call, so a tag checked in one list stays unchecked in the other.
            ExcludeTags = new ObservableViewModelCollection<CheckableTagViewModel, TagDefinition>(project.Tags, CheckableTagFactory);
            IncludeTags = new ObservableViewModelCollection<CheckableTagViewModel, TagDefinition>(project.Tags, CheckableTagFactory);
        }

        //  Factory method for CheckableTagViewModel. Attaches method to PropertyChanged event
        private CheckableTagViewModel CheckableTagFactory(TagDefinition tag)
        {
            var result = new CheckableTagViewModel(tag);
            result.PropertyChanged += TagPropertyChanged;
            return result;
        }

        /// <summary>
        /// Any property change on any tag item, not only IsChecked, refreshes both headings and
        /// re-applies the filters; with no chart selected, only the headings update.
        /// </summary>
        private void TagPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TagChanged(sender as CheckableTagViewModel);
            if (Selection != null)
            {
                SetTags(Selection);
            }
        }

        private void SetTags(ChartViewModelBase chartViewModelBase)
        {
            var excludedTags = from c in ExcludeTags where c.IsChecked.HasValue && c.IsChecked.Value select c.Item;
            var includedTags = from c in IncludeTags where c.IsChecked.HasValue && c.IsChecked.Value select c.Item;
            chartViewModelBase.SetTags(excludedTags, includedTags);
        }

        public ChartViewModelBase Selection { get; set; }

        public bool IsTagListOpen
        {
            get { return m_IsTagListOpen; }
            set
            {
                if (m_IsTagListOpen != value)
                {
                    m_IsTagListOpen = value;
                    RaisePropertyChanged(() => IsTagListOpen);
                }
            }
        }


        /// <summary>
        /// Computed from the current checks on each read. The setter stores nothing and only raises
        /// change notification, so assigning any value just forces bindings to re-read.
        /// </summary>
        public string ExcludeTagsHeading
        {
            get 
            {
                var checkedTags = from t in ExcludeTags where t.IsChecked.GetValueOrDefault() select t;
                return GetTagsHeading(checkedTags);
            }
            set
            {
                 RaisePropertyChanged(() => ExcludeTagsHeading);
            }
        }

        public string IncludeTagsHeading
        {
            get
            {
                var checkedTags = from t in IncludeTags where t.IsChecked.GetValueOrDefault() select t;
                return GetTagsHeading(checkedTags);
            }
            set
            {
                RaisePropertyChanged(() => IncludeTagsHeading);
            }
        }


        // ReSharper disable PossibleMultipleEnumeration

        private static string GetTagsHeading(IEnumerable<CheckableTagViewModel> checkedTags)
        {
            // Tags count only when IsChecked is true. With none checked this gives "[No filter]";
            // with A and B checked it gives "A, B". The deferred query is enumerated twice.
            if (!checkedTags.Any())
                return "[No filter]";

            return string.Join(", ", checkedTags.Select(t => t.Name));
        }

        public override bool AllowMultipleDatasets
        {
            get { return m_AvailableFeatures.AllowMultiDatasetGraphs; }
        }

        public override bool AllowCheckSensor
        {
            get { return false; }
        }

        public override bool AllowMultiAndPointSeriesSelectionMix
        {
            get { return false; }
        }

        /// <summary>
        /// A dataset counts as used only if at least one of its sensors is checked or partially
        /// checked (null); a dataset whose sensors are all unchecked does not.
        /// </summary>
        public override bool UsesDataset(DatasetViewModel dataset)
        {
            return Dataset.Where(d => d.Item == dataset).Any(p => p.Sensors.Any(c => c.IsChecked == true || c.IsChecked == null));
        }

        public ObservableCollection<CheckableTagViewModel> ExcludeTags { get; set; }

        public ObservableCollection<CheckableTagViewModel> IncludeTags { get; set; }

        protected override void ParameterSelectedChanged(IEnumerable<ParameterSeries> parameterSessions, CancellationToken token)
        {
            // ToList takes a snapshot, so the deferred continuation below plots the same series
            // that were selected at this point.
            var parameters = parameterSessions.Select(p => new ParameterSeriesStrongReferenceWrapper(p)).ToList();
            var anyNotCompletedYet = parameters.Any(p => !p.Item.Completed.IsCompleted);
            // If any series is still loading, the chart is cleared and Loading is set. The plot is
            // built only after every Completed task finishes, on the UI scheduler, and not at all
            // if the token is cancelled first. Otherwise the plot is built at once, including for
            // an empty selection.
            if(anyNotCompletedYet && parameters.Count>0)
            {
                Selection = null;
                Loading = true;
                var tasksArray = parameters.Select(p => p.Item.Completed).ToArray();

                Task.Factory.ContinueWhenAll(tasksArray, _ =>
                    {
                        Loading = false;
                        UpdatePlot(parameters);
                    }, token, TaskContinuationOptions.None, ApplicationResources.UiTaskScheduler);
            }
            else
            {
                UpdatePlot(parameters);
            }
        }

        /// <summary>
        /// Rebuilds the header from the current chart's series; does nothing while Selection is
        /// null, as it is during loading.
        /// </summary>
        protected override void UpdateMultiLineHeader()
        {
            if (Selection != null)
            {
                var parameters = Selection.ParameterSeries.Select(d => d.Item);
                MultiLineHeader = CreateMultiLineHeader(parameters);
            }
        }

        /// <summary>
        /// Lazily yields one entry per parameter found in some sensor of some listed dataset and
        /// skips the rest. The first matching dataset wins, and sensor is assigned inside the
        /// FirstOrDefault predicate, so it is the match from that same dataset. Being an iterator,
        /// the header is re-evaluated each time it is enumerated.
        /// </summary>
        private IEnumerable<SelectedParameterInfo> CreateMultiLineHeader(IEnumerable<ParameterSeries> parameters)
        {
            foreach (var parameter2 in parameters)
            {
                CheckableSensorViewModel sensor = null;
                var parameter = parameter2;
                var datasetItem = Dataset.FirstOrDefault(candidate =>
                                                       {
                                                           sensor = candidate.Sensors.FirstOrDefault(s => s.Parameters.Any(p => p.Item.Equals(parameter)));
                                                           return sensor != null;
                                                       });
                if (datasetItem != null && sensor != null && parameter != null)
                {
                    yield return new SelectedParameterInfo
                                     {
                                         Dataset = datasetItem.Item.DisplayName,
                                         Sensor = sensor.Item.Description,
                                         Parameter = parameter.Header
                                     };
                }
            }
        }

        protected void TagChanged(CheckableTagViewModel tag)
        {
            RaisePropertyChanged(() => ExcludeTagsHeading);
            RaisePropertyChanged(() => IncludeTagsHeading);
        }

        private void UpdatePlot(IList<ParameterSeriesStrongReferenceWrapper> parameters)
        {
            MultiLineHeader = CreateMultiLineHeader(parameters.Select(p => p.Item));
            // The chart kind is decided by the first series only: if it is a ParameterMultiSeries,
            // the whole list goes to the array factory, while an empty list goes to the ordinary
            // factory.
            Selection = parameters.Count > 0 && parameters[0].Item is ParameterMultiSeries ? CreateArrayChartViewModel(parameters) : CreateChartViewModel(parameters);
            // Filters are applied before the notification, so the new chart already carries the
            // current checks when the view picks it up.
            SetTags(Selection);
            // Selection's auto setter raises nothing, so the notification is raised here by hand.
            RaisePropertyChanged(() => Selection);
        }

        private ChartViewModel CreateChartViewModel(IList<ParameterSeriesStrongReferenceWrapper> parameters)
        {
            return m_ChartViewModelFactory(parameters, Project.Tags);
        }

        private ChartViewModelBase CreateArrayChartViewModel(IList<ParameterSeriesStrongReferenceWrapper> parameters)
        {
            return m_ArrayChartViewModelFactory(parameters);
        }
    }
}
