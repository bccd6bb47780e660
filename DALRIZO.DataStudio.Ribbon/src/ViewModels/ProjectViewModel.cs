/*
 * Presents one open project to the ribbon UI: it builds a project repository and project model
 * from the ProjectInfo, shows the model's datasets as view models, and offers commands to import,
 * export to CSV and delete datasets. Tag events arriving through the event aggregator are
 * dispatched by tag level to dataset, sensor or series view models, and each resulting task is
 * awaited on a background thread. Every long operation publishes a loading-animation event with a
 * cancel action before it starts and a hide event in its continuation. Name and description edits
 * are written to both the application and the project store in the background. Dispose or
 * CloseProject stops repository work before the view model is dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.DataExport;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project.Model;
using TagHandlingAction = DALRIZO.DataStudio.Ribbon.ViewModels.ETagAction;
using DALRIZO.DataStudio.DataAccess;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Infrastructure.Evnts;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Events;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Win32;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class ProjectViewModel : NotificationObject, IDisposable
    {
        /// <summary>
        /// Shared with the application repository, so renames, description edits and dataset counts
        /// are stored on this same object before being persisted.
        /// </summary>
        private readonly ProjectInfo m_ProjectInfo;
        private readonly Func<Dataset, DatasetViewModel> m_DatasetViewModelFactory;
        private readonly Func<ITagRepository, TagConfiguratiornViewModel> m_TagConfigViewModelFactory;
        private readonly IEnumerable<IDataExporter> m_DataExporters;
        private readonly IEventAggregator m_EventAggregator;
        private readonly IExceptionHandler m_ExceptionHandler;
        private readonly IApplicationRepository m_AppRepository;
        private readonly IApplicationResources m_ApplicationResources;
        private readonly IDataStudioSettings m_DataStudioSettings;
        private readonly ShowLoadingAnimationEvent m_LoadingAnimationEvent;
        private readonly DatasetDeletedEvent m_DatasetDeletedEvent;
        private readonly DataStudioProject m_Project;

        private DatasetViewModel m_SelectedDataset;
        /// <summary>
        /// Not readonly because Dispose sets it to null; after that, CloseProject and Dispose find
        /// it null and do nothing.
        /// </summary>
        private IProjectRepository m_ProjectRepository;

        public ProjectViewModel(ProjectInfo projectInfo,
            Func<ProjectInfo, System.Func<string, IRepository>, IProjectRepository> projectRepositoryFactory, 
            Func<IProjectRepository, DataStudioProject> projectFactory, 
            Func<Dataset, DatasetViewModel> datasetViewModelFactory, 
            Func<ITagRepository, TagConfiguratiornViewModel> tagConfigViewModelFactory,
            IEnumerable<IDataExporter> dataExporters, 
            IEnumerable<IDataImporter> dataImporters,
            IEventAggregator eventAggregator, 
            IExceptionHandler exceptionHandler,
            IApplicationRepository appRepository,
            IApplicationResources applicationResources,
            IDataStudioSettings dataStudioSettings,
            IAvailableFeatures availableFeatures
            )
        {
            m_ProjectInfo = projectInfo;
            m_DatasetViewModelFactory = datasetViewModelFactory;
            m_TagConfigViewModelFactory = tagConfigViewModelFactory;
            m_DataExporters = dataExporters;
            m_EventAggregator = eventAggregator;
            m_ExceptionHandler = exceptionHandler;
            m_AppRepository = appRepository;
            m_ApplicationResources = applicationResources;
            m_DataStudioSettings = dataStudioSettings;


            // Debug-only importers are hidden unless the debug feature is on, and the rest are
            // sorted by OrderIndex; the query is deferred, so it is re-run each time the property
            // is enumerated.
            DataImporters = dataImporters.Where(i => !i.OnlyInDebugMode || availableFeatures.DebugMode).OrderBy(i => i.OrderIndex);

            // Uses NotifyLoading rather than SetLoadingAnimation because m_LoadingAnimationEvent
            // is not assigned until later in this constructor.
            NotifyLoading(true);
            // The repository factory receives a function that builds a Repository from a string,
            // so the project repository decides which string each store is opened with.
            m_ProjectRepository = projectRepositoryFactory.Invoke(projectInfo,
                s => new DataAccess.Repository.Repository(s));


            // The animation is hidden when initialization ends, whether it succeeded, failed or
            // was cancelled, because the continuation has no options.
            m_ProjectRepository.Initializing.ContinueWith(t => NotifyLoading(false));

            m_Project = projectFactory.Invoke(m_ProjectRepository);
            // Each Dataset in the model is mapped through the timing wrapper below, so the
            // collection follows the model's dataset list.
            Datasets = new ObservableViewModelCollection<DatasetViewModel, Dataset>(m_Project.Datasets, DatasetViewModelFactory);

            //Throttle event firing to avoid triggering multiple times when datasets are initially loaded.
            Datasets.FromCollectionChangedEvent().Throttle(TimeSpan.FromMilliseconds(50))
                .Subscribe(_ => UpdateDatasetCount());

            // The same Tags collection the repository owns, not a copy, so tag definitions added
            // through TagConfig show up here.
            Tags = m_ProjectRepository.Tags;
            TagConfig = m_TagConfigViewModelFactory(m_ProjectRepository);

            m_LoadingAnimationEvent = m_EventAggregator.GetEvent<ShowLoadingAnimationEvent>();
            m_DatasetDeletedEvent = m_EventAggregator.GetEvent<DatasetDeletedEvent>();

            // Both tag events go to one handler; the concrete argument type later decides between
            // timestamp ranges and record numbers.
            m_EventAggregator.GetEvent<TagValuesBetweenRecordNumbersEvent>().Subscribe(TagValuesBetweenEvent);
            m_EventAggregator.GetEvent<TagValuesBetweenTimestampsEvent>().Subscribe(TagValuesBetweenEvent);

            ImportDatasetCommand = new DelegateCommand<IDataImporter>(ImportDataSet);
            DeleteDatesetCommand = new DelegateCommand<DatasetViewModel>(DeleteDataset);
            ExportDatasetCommand = new DelegateCommand<DatasetViewModel>(ExportToCsv);
        }

        /// <summary>
        /// Runs the action on a thread-pool task and gives the loading overlay a cancel action that
        /// signals the token passed to that action. The returned continuation always hides the
        /// overlay and logs a fault, so the returned task itself does not fault; cancelling only
        /// matters if the action checks the token.
        /// </summary>
        private Task ShowLoading(Action<CancellationToken> longRunningAction)
        {
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            SetLoadingAnimation(true, string.Empty, cancellationTokenSource.Cancel);
            return Task.Factory.StartNew(() => longRunningAction.Invoke(cancellationTokenSource.Token))
                .ContinueWith(t =>
                {
                    SetLoadingAnimation(false, null);
                    if (t.IsFaulted)
                    {
                        m_ExceptionHandler.LogTaskException(t);
                    }
                });
        }


        /// <summary>
        /// ToArray runs inside the background task, so every AddTag and RemoveTag call starts off
        /// the UI thread. Cancelling stops only the wait for the tasks; tag tasks already started
        /// are not given the token and keep running.
        /// </summary>
        private void TagValuesBetweenEvent(TagValuesEventArgsBase eventArgs)
        {
            ShowLoading(token => Task.WaitAll(TagValues(eventArgs).ToArray(), token) );
        }

        /// <summary>
        /// Levels other than Record, Sensor and Parameter are handled as record-level tags.
        /// </summary>
        private IEnumerable<Task> TagValues(TagValuesEventArgsBase eventArgs)
        {
            switch (eventArgs.TagLevel)
            {
                case ETagLevel.Record:
                    return ChangeRecordTags(eventArgs);
                case ETagLevel.Sensor:
                    return ChangeSensorTags(eventArgs);
                case ETagLevel.Parameter:
                    return ChangeParameterTags(eventArgs);
                default:
                    return ChangeRecordTags(eventArgs);
            }
        }

        /// <summary>
        /// Iterator method: nothing runs until it is enumerated. A dataset is chosen if any
        /// parameter of any of its sensors is in eventArgs.Series, and it gets one task no matter
        /// how many of its series match; for example, two series from dataset A and one from
        /// dataset B give two tasks.
        /// </summary>
        private IEnumerable<Task> ChangeRecordTags(TagValuesEventArgsBase eventArgs)
        {
            // Find selected Dataset by belonging series:
            var selectedDataSets =
                Datasets.Where(
                    dataset =>
                        dataset.Sensors.SelectMany(s => s.Parameters).ContainsAny(eventArgs.Series));

            // The timestamp argument type takes FromTimestamp and ToTimestamp; any other argument
            // type is treated as a record-number request.
            if (eventArgs is TagValuesBetweenRecordsByTimestampEventArgs)
            {
                var args = eventArgs as TagValuesBetweenRecordsByTimestampEventArgs;
                if (eventArgs.Action == TagHandlingAction.Remove)
                {
                    foreach (var dataset in selectedDataSets)
                    {
                        yield return dataset.RemoveTag(eventArgs.Tag, args.FromTimestamp, args.ToTimestamp);
                    }
                }
                else
                {
                    foreach (var dataset in selectedDataSets)
                    {
                        yield return dataset.AddTag(eventArgs.Tag, args.FromTimestamp, args.ToTimestamp);
                    }
                }
            }
            else
            {
                // selected by recordnumber
                foreach (var task in ChangeRecrodTagsByRecordNumber(eventArgs))
                {
                    yield return task;
                }
            }
        }

        /// <summary>
        /// Same filtering and one-task-per-dataset rule as ChangeRecordTags, but tags the records
        /// listed in RecordNumbers instead of a time range.
        /// </summary>
        private IEnumerable<Task> ChangeRecrodTagsByRecordNumber(TagValuesEventArgsBase eventArgs)
        {
            var args = eventArgs as TagValuesBetweenRecordsByRecordNumberEventArgs;
            var datasets =
                Datasets.Where(
                    dataset =>
                        dataset.Sensors.SelectMany(s => s.Parameters).ContainsAny(eventArgs.Series));
            if (eventArgs.Action == TagHandlingAction.Remove)
            {
                foreach (var dataset in datasets)
                {
                    yield return dataset.RemoveTag(eventArgs.Tag, args.RecordNumbers);
                }
            }
            else
            {
                foreach (var dataset in datasets)
                {
                    yield return dataset.AddTag(eventArgs.Tag, args.RecordNumbers);
                }
            }
        }

        /// <summary>
        /// Works one level down: a sensor is chosen if any of its own parameters is in Series, so
        /// two sensors of the same dataset each get their own task while sensors with no matching
        /// series are left alone.
        /// </summary>
        private IEnumerable<Task> ChangeSensorTags(TagValuesEventArgsBase eventArgs)
        {
            // Find selected Sensor by belonging series:
            var selectedSensors =
                Datasets
                    .SelectMany(ds => ds.Sensors)
                    .Where(s => s.Parameters.ContainsAny(eventArgs.Series));

            if (eventArgs is TagValuesBetweenRecordsByTimestampEventArgs)
            {
                var args = eventArgs as TagValuesBetweenRecordsByTimestampEventArgs;
                if (eventArgs.Action == TagHandlingAction.Remove)
                {
                    foreach (var sensor in selectedSensors)
                    {
                        yield return sensor.RemoveTag(eventArgs.Tag, args.FromTimestamp, args.ToTimestamp);
                    }
                }
                else
                {
                    foreach (var sensor in selectedSensors)
                    {
                        yield return sensor.AddTag(eventArgs.Tag, args.FromTimestamp, args.ToTimestamp);
                    }
                }
            }
            else
            {
                // selected by recordnumber
                foreach (var task in ChangeSensorTagsByRecordNumber(eventArgs, selectedSensors))
                {
                    yield return task;
                }
            }
        }

        /// <summary>
        /// Static because it only uses its arguments; one task per sensor, each tagging the listed
        /// record numbers.
        /// </summary>
        private static IEnumerable<Task> ChangeSensorTagsByRecordNumber(TagValuesEventArgsBase eventArgs,
            IEnumerable<SensorViewModel> sensorViewModels)
        {
            var args = eventArgs as TagValuesBetweenRecordsByRecordNumberEventArgs;
            if (eventArgs.Action == TagHandlingAction.Remove)
            {
                foreach (var sensor in sensorViewModels)
                {
                    yield return sensor.RemoveTag(eventArgs.Tag, args.RecordNumbers);
                }
            }
            else
            {
                foreach (var sensor in sensorViewModels)
                {
                    yield return sensor.AddTag(eventArgs.Tag, args.RecordNumbers);
                }
            }
        }

        /// <summary>
        /// Parameter-level tags need no lookup in Datasets: each series in the event is tagged
        /// directly, giving one task per series.
        /// </summary>
        private static IEnumerable<Task> ChangeParameterTags(TagValuesEventArgsBase eventArgs)
        {
            if (eventArgs is TagValuesBetweenRecordsByTimestampEventArgs)
            {
                var args = eventArgs as TagValuesBetweenRecordsByTimestampEventArgs;
                if (eventArgs.Action == TagHandlingAction.Remove)
                {
                    foreach (var series in eventArgs.Series)
                    {
                        yield return series.RemoveTag(eventArgs.Tag, args.FromTimestamp, args.ToTimestamp);
                    }
                }
                else
                {
                    foreach (var series in eventArgs.Series)
                    {
                        yield return series.AddTag(eventArgs.Tag, args.FromTimestamp, args.ToTimestamp);
                    }
                }
            }
            else
            {
                // selected by recordnumber
                foreach (var task in ChnageParameterTagsByRecordNumber(eventArgs))
                {
                    yield return task;
                }
            }
        }

        /// <summary>
        /// One task per series, each tagging the records listed in RecordNumbers.
        /// </summary>
        private static IEnumerable<Task> ChnageParameterTagsByRecordNumber(TagValuesEventArgsBase eventArgs)
        {
            var args = eventArgs as TagValuesBetweenRecordsByRecordNumberEventArgs;
            if (eventArgs.Action == TagHandlingAction.Remove)
            {
                foreach (var series in eventArgs.Series)
                {
                    yield return series.RemoveTag(eventArgs.Tag, args.RecordNumbers);
                }
            }
            else
            {
                foreach (var series in eventArgs.Series)
                {
                    yield return series.AddTag(eventArgs.Tag, args.RecordNumbers);
                }
            }
        }

        public ObservableCollection<TagDefinition> Tags { get; private set; }

        public ObservableCollection<DatasetViewModel> Datasets { get; private set; }

        public IEnumerable<IDataImporter> DataImporters { get; private set; }

        public ICommand ExportDatasetCommand { get; set; }
        public ICommand DeleteDatesetCommand { get; set; }

        /// <summary>
        /// Read-only here; Name and Description below change fields of this shared object rather
        /// than replacing it.
        /// </summary>
        public ProjectInfo ProjectInfo
        {
            get { return m_ProjectInfo; }
        }

        public TagConfiguratiornViewModel TagConfig { get; private set; }

        public string Name
        {
            get { return m_ProjectInfo.Name; }
            set
            {
                // An unchanged value returns early, so setting the same name again neither writes
                // to the stores nor raises a change notification.
                if (m_ProjectInfo.Name != value)
                {
                    m_ProjectInfo.Name = value;

                    // Persistence runs in the background after the in-memory value has changed; if
                    // a write fails it is only logged, and the new name stays in memory and in
                    // whichever store was already written.
                    Task.Factory.Do(() =>
                    {
                        // Update name in application database.
                        m_AppRepository.UpdateProject(m_ProjectInfo);
                        // Update name in project database too.
                        m_ProjectRepository.UpdateProjectInformation(m_ProjectInfo);
                    })
                    .ContinueWith(t => m_ExceptionHandler.LogTaskException(t), TaskContinuationOptions.OnlyOnFaulted);

                    // Raised right away, without waiting for the background writes.
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string Description
        {
            get { return m_ProjectInfo.Description; }
            set
            {
                // Same scheme as Name: only a different value is stored, then written to the
                // application store and the project store in the background, with failures only
                // logged.
                if (m_ProjectInfo.Description != value)
                {
                    m_ProjectInfo.Description = value;

                    Task.Factory.Do(() =>
                    {
                        // Update description in application database.
                        m_AppRepository.UpdateProject(m_ProjectInfo);
                        // Update description in project database too.
                        m_ProjectRepository.UpdateProjectInformation(m_ProjectInfo);
                    })
                    .ContinueWith(t => m_ExceptionHandler.LogTaskException(t), TaskContinuationOptions.OnlyOnFaulted);


                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string ProjectFilename
        {
            // Only the last part of the stored path, for example folder\name.ext gives name.ext.
            get { return Path.GetFileName(m_ProjectInfo.Path); }
        }

        /// <summary>
        /// This and DataSetCount are set only by UpdateDatasetCount and stay at their defaults
        /// (false and null) until it first runs.
        /// </summary>
        public bool HasDatasets { get; private set; }
        public string DataSetCount { get; private set; }

        public DateTime CreationTimestamp
        {
            get { return m_ProjectInfo.CreatedTime; }
        }

        public DatasetViewModel SelectedDataset
        {
            get { return m_SelectedDataset; }
            set
            {
                // Raises a change notification on every assignment, even when the same dataset is
                // set again.
                m_SelectedDataset = value;
                RaisePropertyChanged(() => SelectedDataset);
            }
        }

        #region Methods
        public ObservableCollection<DatasetViewModel> DataSessions { get; set; }

        /// <summary>
        /// Uses the first exporter whose default extension contains CSV in any letter case.
        /// Progress reports become status messages: a message with Percent 42.7 is shown as the
        /// message followed by " - 42 %", and a message without a percent is shown as is.
        /// </summary>
        public void ExportToCsv(DatasetViewModel dataset)
        {
            var dataExporterCsv = m_DataExporters.FirstOrDefault(e => e.DefaultFileExtension.ToUpperInvariant().Contains("CSV"));

            ShowLoadingAnimationEvent showLoadingEvent = m_EventAggregator.GetEvent<ShowLoadingAnimationEvent>();
            StatusMessageEvent statusMessageEvent = m_EventAggregator.GetEvent<StatusMessageEvent>();

            var exportProgress = new DispatchingDelegateProgress<IDataProgress>(p => statusMessageEvent.Publish($"{p.Message}{(p.Percent.HasValue ? $" - {System.Math.Floor(p.Percent.GetValueOrDefault())} %" : string.Empty)}"));

            // The dialog starts in the last export folder, or in the application's default export
            // folder if none has been stored yet.
            var sfd = new Microsoft.Win32.SaveFileDialog {InitialDirectory = m_DataStudioSettings.LastExportFolder ?? m_ApplicationResources.DefaultExportFolder, Filter = "CSV files|*.csv|All files|*.*" };
            // A cancelled dialog returns before the folder is stored or the loading animation is
            // shown.
            if (!sfd.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            string exportFilename = sfd.FileName;
            m_DataStudioSettings.LastExportFolder = Path.GetDirectoryName(exportFilename);

            // The token goes to the export, and the loading overlay's cancel action triggers it.
            var tokenSource = new CancellationTokenSource();
            showLoadingEvent.Publish(new ShowLoadingAnimationEventArgs
            {
                ShowLoadingAnimation = true,
                CancelAsyncOperation = () => tokenSource.Cancel()
            });
            // The overlay is hidden when the export task ends, whatever its outcome; this
            // continuation neither logs nor rethrows a failed export.
            dataset.ExportDataset(dataExporterCsv,exportFilename, exportProgress, tokenSource.Token)
                .ContinueWith(t => showLoadingEvent.Publish(new ShowLoadingAnimationEventArgs { ShowLoadingAnimation = false }));
        }

        /// <summary>
        /// Asks the user to confirm first; answering No leaves the project untouched and shows no
        /// animation.
        /// </summary>
        public void DeleteDataset(DatasetViewModel dataset)
        {
            if (m_Project != null)
            {
                if (MessageBox.Show(
                    "Do you really want to delete this dataset?\r\nAll plots of data from this dataset will be closed.",
                    "Sure?", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }


                // The animation is hidden in the continuation below, which runs on the UI task
                // scheduler.
                SetLoadingAnimation(true);
                m_Project.DeleteDataset(dataset.Dataset)
                    .ContinueWith(t =>
                    {
                        // Published on the UI thread after the delete task ends, whatever its outcome.
                        // Subscribers then remove everything that shows this dataset.
                        m_DatasetDeletedEvent.Publish(new DatasetDeletedEventArgs() { DatasetViewModel = dataset });
                        SetLoadingAnimation(false);
                    }, m_ApplicationResources.UiTaskScheduler);
            }
        }

        /// <summary>
        /// Returns the repository's task unchanged, so the caller has to observe its outcome and
        /// any fault.
        /// </summary>
        public Task VacuumProject()
        {
            return m_ProjectRepository.VacuumProject();
        }

        /// <summary>
        /// Blocks the calling thread until repository work has stopped or 1000 hours have passed,
        /// and does nothing once Dispose has set the repository to null.
        /// </summary>
        public void CloseProject()
        {
            if (m_ProjectRepository != null)
            {
                m_ProjectRepository.CancelWorkAndWait(TimeSpan.FromHours(1000));
            }
        }
        #endregion


        #region Commands

        public DelegateCommand<IDataImporter> ImportDatasetCommand { get; set; }
        /// <summary>
        /// The picked paths are passed to the private overload, and the task it returns is not
        /// kept; that overload logs failures itself.
        /// </summary>
        public void ImportDataSet(IDataImporter dataImporter)
        {
            IList<string> datasetFilename;
            if (TryGetFilename(dataImporter, out datasetFilename))
            {
                ImportDataSet(dataImporter, datasetFilename.ToArray());
            }
        }
        #endregion


        #region private helpers
        /// <summary>
        /// Called through the 50 ms throttle, so a burst of collection changes, such as all
        /// datasets appearing while the project loads, leads to one count query. It blocks on the
        /// repository count, stores the result on the shared ProjectInfo, writes it to the
        /// application store, then notifies both bound properties.
        /// </summary>
        private void UpdateDatasetCount()
        {
            var count = m_ProjectRepository.Count<DataSession>().Result;
            HasDatasets = count > 0;
            DataSetCount = count.ToString();
            m_ProjectInfo.DatasetCount = count;
            m_AppRepository.UpdateProject(m_ProjectInfo);
            RaisePropertyChanged(() => DataSetCount);
            RaisePropertyChanged(() => HasDatasets);
        }

        /// <summary>
        /// Wraps the injected factory to write its duration in stopwatch ticks to the console; the
        /// finally block writes it even when the factory throws.
        /// </summary>
        private DatasetViewModel DatasetViewModelFactory(Dataset d)
        {
            Stopwatch sw = Stopwatch.StartNew();
            try
            {

                return m_DatasetViewModelFactory.Invoke(d);

            }finally
            {
                Console.WriteLine("m_DatasetViewModelFactory: {0}", sw.ElapsedTicks);
            }



        }

        /// <summary>
        /// Status messages use the same "message - N %" format as CSV export. The returned
        /// continuation hides the animation and logs a fault, so the task it returns does not fault
        /// itself.
        /// </summary>
        private Task ImportDataSet(IDataImporter dataImporter, string[] datasetFilename)
        {
            var importProgress = new DispatchingDelegateProgress<IDataProgress>(p =>
            {
                var percent = string.Empty;

                if (p.Percent != null)
                {
                    percent = $" - {Math.Floor(p.Percent.Value)} %";
                }

                SendStatusMessage($"{p.Message}{percent}");
            });

            var tokenSource = new CancellationTokenSource();
            SetLoadingAnimation(true, string.Empty, () => tokenSource.Cancel());

            var task = m_Project.ImportDatasets(dataImporter, datasetFilename, importProgress, tokenSource.Token);
            return task.ContinueWith(t =>
            {
                SetLoadingAnimation(false);
                if (t.IsFaulted)
                {
                    m_ExceptionHandler.LogTaskException(t);
                }
            });
        }

        /// <summary>
        /// Returns true only if the user picked at least one path; a cancelled dialog leaves the
        /// list empty and returns false.
        /// </summary>
        private bool TryGetFilename(IDataImporter dataImporter, out IList<string> filenames)
        {
            var initialDirectory = m_DataStudioSettings.LastImportFolder;

            filenames = new List<string>();
            if (dataImporter.FileSelectionMode == EFileSelectionMode.File)
            {
                // For an importer named X with extension abc this builds "X|*.abc|", so the dialog
                // offers that filter first and then All files.
                var filterString = string.Format("{0}|*.{1}|", dataImporter.Name, dataImporter.FileExtention);

                // If no extension configured present filterstring is empty.
                if (string.IsNullOrEmpty(dataImporter.FileExtention))
                {
                    filterString = string.Empty;
                }
                
                var ofd = new Microsoft.Win32.OpenFileDialog
                          {
                              Multiselect = true,
                              Filter = filterString + "All files|*.*",
                              InitialDirectory =initialDirectory
                          };

                    // Multiselect is on, so every chosen file is added in the order the dialog
                    // returns them.
                    if (ofd.ShowDialog().GetValueOrDefault())
                    {
                        foreach (var fileName in ofd.FileNames)
                        {
                            filenames.Add(fileName);
                        }
                    }



            }
            else if (dataImporter.FileSelectionMode == EFileSelectionMode.Folder)
            {
                // Folder importers get a single entry: the chosen folder path itself.
                var dialog = new FolderBrowserDialog { SelectedPath = initialDirectory };
                DialogResult result = dialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    filenames.Add(dialog.SelectedPath);
                }
            }
            if (filenames.Any())
            {
                // The folder of the first path is stored for the next dialog; in folder mode that
                // is the parent of the chosen folder, not the folder itself.
                m_DataStudioSettings.LastImportFolder = Path.GetDirectoryName(filenames.FirstOrDefault());

                return true;
            }

            return false;
        }


        /// <summary>
        /// Looks the event up on every call instead of using the field, so it also works in the
        /// constructor before the field is set.
        /// </summary>
        private void NotifyLoading(bool showLoadingAnimation)
        {
            var loadingEvent = m_EventAggregator.GetEvent<ShowLoadingAnimationEvent>();
            loadingEvent.Publish(new ShowLoadingAnimationEventArgs { ShowLoadingAnimation = showLoadingAnimation });
        }

        private void SendStatusMessage(string message)
        {
            var statusMessageEvent = m_EventAggregator.GetEvent<StatusMessageEvent>();
            statusMessageEvent.Publish(message);
        }

        /// <summary>
        /// Used for the whole lifetime of the object after construction; a null cancelAction gives
        /// the overlay no cancel action, and a null message leaves LoadingMessage unset.
        /// </summary>
        private void SetLoadingAnimation(bool loading, string message = null, Action cancelAction = null )
        {
            m_LoadingAnimationEvent.Publish(new ShowLoadingAnimationEventArgs
            { LoadingMessage = message, ShowLoadingAnimation = loading, CancelAsyncOperation = cancelAction});
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops repository work, waiting up to 5 seconds, then disposes the repository and clears
        /// the field so later calls do nothing; when disposing is false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ProjectRepository != null)
                {
                    m_ProjectRepository.CancelWorkAndWait(TimeSpan.FromSeconds(5));
                    m_ProjectRepository.Dispose();
                    m_ProjectRepository = null;
                }
            }
        }
        #endregion
    }
}
