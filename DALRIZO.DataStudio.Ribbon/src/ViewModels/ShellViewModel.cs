/*
 * Drives the main window by holding the loaded project, the open tabs and the selected tab, the
 * status text, the error count and the cancel action of any running operation. Commands created in
 * the constructor create, open and close projects, open tabs for timeplots, dataset settings and
 * project options, and show dialogs. Events from the aggregator update the status, the loading
 * animation, the error count and the datalist selection, and they close tabs whose dataset was
 * deleted. Every project switch goes through the Project setter, which resets the tabs, selects a
 * ribbon tab, and refreshes the title and the command states.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Infrastructure.Evnts;
using DALRIZO.DataStudio.Ribbon.Events;
using DALRIZO.DataStudio.Utilities;
using Caliburn.Micro;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using IEventAggregator = Microsoft.Practices.Prism.Events.IEventAggregator;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class ShellViewModel : NotificationObject
    {
        private string m_StatusMessage;
        private TabViewModel m_SelectedTab;

        private readonly Func<ProjectInfo, ProjectViewModel> m_ProjectFactory;
        private readonly Func<ProjectViewModel, DatalistViewModel> m_ProjectDatalistFactory;
        private readonly Func<ProjectViewModel, TimeplotViewModel> m_TimeplotFactory;
        private readonly Func<PreferencesViewModel> m_PreferencesViewModelFactory;
        private readonly Func<ProjectViewModel, DatasetViewModel, DatasetConfigurationViewModel>
            m_ConfigViewModelFactory;

        private readonly Func<ProjectViewModel, ProjectOptionsViewModel>
            m_ProjectOptionsViewModelFactory;


        private readonly IApplicationResources m_ApplicationResources;
        private readonly IEventAggregator m_EventAggregator;
        private readonly IWindowManager m_WindowManager;
        private readonly ILogger m_Logger;
        /// <summary>
        /// Null while no project is loaded, and changed only through the Project setter.
        /// </summary>
        private ProjectViewModel m_Project;
        private int m_ErrorCount;
        /// <summary>
        /// Set by each loading event. It may be null, and in that case the Cancel command is
        /// disabled.
        /// </summary>
        private Action m_CancelAction;
        private bool m_IsTrue;

        public ShellViewModel(Func<ProjectInfo, ProjectViewModel> projectFactory,
                              Func<ProjectViewModel, DatalistViewModel> projectDatalistFactory,
                              Func<ProjectViewModel, TimeplotViewModel> timeplotFactory,
                              Func<PreferencesViewModel> preferencesViewModelFactory,
                              Func<ProjectViewModel, DatasetViewModel, DatasetConfigurationViewModel>
                                  configViewModelFactory,
                              Func<ProjectViewModel, ProjectOptionsViewModel> projectOptionsViewModelFactory,
                              IApplicationRepository applicationRepository,
                              IApplicationResources applicationResources,
                              IEventAggregator eventAggregator,
                              IWindowManager windowManager,
                              ILogger logger)
        {
            m_ProjectFactory = projectFactory;
            m_ProjectDatalistFactory = projectDatalistFactory;
            m_TimeplotFactory = timeplotFactory;
            m_PreferencesViewModelFactory = preferencesViewModelFactory;
            m_ConfigViewModelFactory = configViewModelFactory;

            m_ProjectOptionsViewModelFactory = projectOptionsViewModelFactory;

            m_ApplicationResources = applicationResources;
            m_EventAggregator = eventAggregator;
            m_WindowManager = windowManager;
            m_Logger = logger;

            ApplicationRepository = applicationRepository;
            SetupEvents();

            SetupCommands();
            OpenTabs = new ObservableCollection<TabViewModel>();

            // The ribbon is built last and given this view model, after all commands and OpenTabs
            // already exist.
            Ribbon = new ShellRibbon(applicationResources, this);
        }

        public ShellRibbon Ribbon { get; set; }

        public IApplicationRepository ApplicationRepository { get; set; }

        public ObservableCollection<TabViewModel> OpenTabs { get; set; }

        /// <summary>
        /// Changed only by DoShowLoadingAnimation, which raises the change notice itself.
        /// </summary>
        public bool ShowLoadingAnimation { get; private set; }

        public ProjectViewModel Project
        {
            get { return m_Project; }
            // Setting or clearing the project always empties the tab list. A loaded project starts
            // with exactly one datalist tab, which OpenDatalist selects.
            private set
            {
                OpenTabs.Clear();
                m_Project = value;
                if (m_Project != null)
                {
                    // The datalist tab is created through AddTab, so it is also the selected tab.
                    DatalistViewModel tab = m_ProjectDatalistFactory(m_Project);
                    AddTab(tab);
                    Ribbon.ProjectTab.IsSelected = true;
                }
                else
                {
                    Ribbon.HomeTab.IsSelected = true;
                }
                RaisePropertyChanged(() => Project);
                RaisePropertyChanged(() => IsProjectLoaded);
                // The window title names the project.
                RaisePropertyChanged(() => Title);

                // Both commands' CanExecute depends on IsProjectLoaded. Re-querying them means
                // exactly one of New and Close is enabled at any time.
                CloseProjectCommand.RaiseCanExecuteChanged();
                NewProjectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Always appends a new tab, so each NewTimeplot call adds another timeplot tab instead of
        /// reusing one.
        /// </summary>
        private void AddTab(TabViewModel tab)
        {
            OpenTabs.Add(tab);
            SelectedTab = tab;
        }

        public TabViewModel SelectedTab
        {
            get { return m_SelectedTab; }
            set
            {
                // Raises a notice only when a different tab reference is set.
                if (m_SelectedTab != value)
                {
                    m_SelectedTab = value;
                    RaisePropertyChanged(() => SelectedTab);
                }
            }
        }

        /// <summary>
        /// Goes up by one for each ErrorLoggedEvent and goes back to zero when the log folder is
        /// opened. The setter raises a notice every time.
        /// </summary>
        public int ErrorCount
        {
            get { return m_ErrorCount; }
            private set
            {
                m_ErrorCount = value;
                RaisePropertyChanged(() => ErrorCount);
            }
        }

        /// <summary>
        /// Raises its change notice on every set, even when the value does not change.
        /// </summary>
        public bool IsTrue
        {
            get
            {
                return m_IsTrue;
            }
            set
            {
                m_IsTrue = value;
                RaisePropertyChanged(()=>IsTrue);
            }
        }

        public string StatusMessage
        {
            get { return m_StatusMessage; }
            set
            {
                if (m_StatusMessage != value)
                {
                    m_StatusMessage = value;
                    RaisePropertyChanged(() => StatusMessage);
                }
            }
        }

        /// <summary>
        /// With ProductName P, Version V and project name X, the title is "P V  -= [Project: X] =-"
        /// with two spaces. With no project it is "P V " with a trailing space.
        /// </summary>
        public string Title
        {
            get
            {
                var appName = m_ApplicationResources.ProductName;
                var appVersion = m_ApplicationResources.Version;
                var appProject = Project != null ? string.Format(" -= [Project: {0}] =-", Project.Name) : string.Empty;

                return string.Format("{0} {1} {2}", appName, appVersion, appProject);
            }
        }

        public bool IsProjectLoaded { get { return Project != null; } }

        public ICommand ExitCommand { get; private set; }

        public ICommand ShowPreferencesCommand { get; private set; }

        public ICommand ShowAboutCommand { get; private set; }

        public DelegateCommand CancelOperationCommand { get; private set; }

        public ICommand OpenLogFolderCommand { get; private set; }

        public ICommand OpenRecentProjectCommand { get; private set; }

        public DelegateCommand NewProjectCommand { get; private set; }

        public DelegateCommand CloseProjectCommand { get; private set; }

        public ICommand DeleteRecentProjectCommand { get; private set; }

        public ICommand NewTimeplotCommand { get; private set; }

        /// <summary>
        /// Close is enabled only when a project is loaded, and New only when none is. These two and
        /// Cancel are DelegateCommand properties so their CanExecute can be raised again later.
        /// </summary>
        private void SetupCommands()
        {
            CloseProjectCommand = new DelegateCommand(CloseProject, () => IsProjectLoaded);
            NewProjectCommand = new DelegateCommand(NewProject, () => !IsProjectLoaded);

            OpenRecentProjectCommand = new DelegateCommand<ProjectInfo>(OpenRecentProject);
            DeleteRecentProjectCommand = new DelegateCommand<ProjectInfo>(DeleteRecentProject);
            ShowPreferencesCommand = new DelegateCommand(ShowPreferencesView);
            ShowAboutCommand = new DelegateCommand(ShowAboutView);
            CancelOperationCommand = new DelegateCommand(CancelAsyncOperation, CanCancelAsyncOperation);

            OpenLogFolderCommand = new DelegateCommand(
                () =>
                {
                    StaticCommands.OpenFolder(m_ApplicationResources.LogFilesFolder);
                    ErrorCount = 0;
                });
            ExitCommand = new DelegateCommand(() =>
            {
                // No is the default button, so pressing Enter keeps the application running.
                var res = MessageBox.Show("Do you really want exit?",
                                    "Are you sure?",
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Question,
                                    MessageBoxResult.No);
                if (res == MessageBoxResult.Yes)
                {
                    // Yes ends the process at once with exit code 0.
                    Environment.Exit(0);
                }
            });


            NewTimeplotCommand = new DelegateCommand(NewTimeplot);
            // The CanExecute of EditDatasetCommand always returns false, so controls bound to it
            // stay disabled.
            EditDatasetCommand = new DelegateCommand<DatasetViewModel>(EditDataset, d => false);
            CloseTabCommand = new DelegateCommand<TabViewModel>(CloseTab);

            ShowDatasetConfigCommand = new DelegateCommand<DatasetViewModel>(ShowDatasetConfig);
            OpenProjectOptionsCommand = new DelegateCommand(OpenProjectOptions);


        }

        /// <summary>
        /// Only one options tab is kept. An open one is selected again; otherwise a new one is made
        /// for the current Project, added and selected.
        /// </summary>
        private void OpenProjectOptions()
        {
            var options = OpenTabs.OfType<ProjectOptionsViewModel>().FirstOrDefault();
            if (options == null)
            {
                options = m_ProjectOptionsViewModelFactory(Project);
                OpenTabs.Add(options);
            }
            SelectedTab = options;
        }

        public ICommand ShowDatasetConfigCommand { get; set; }

        /// <summary>
        /// Keeps one configuration tab per dataset. A tab whose Dataset equals obj is selected
        /// again instead of opening a second tab.
        /// </summary>
        private void ShowDatasetConfig(DatasetViewModel obj)
        {
            var config = OpenTabs.OfType<DatasetConfigurationViewModel>()
                .FirstOrDefault(c => c.Dataset == obj);
            if (config == null)
            {
                config = m_ConfigViewModelFactory(Project, obj);
                OpenTabs.Add(config);
            }
            SelectedTab = config;
        }


        public ICommand CloseTabCommand { get; set; }


        /// <summary>
        /// The tab is told it is closing before it is removed. SelectedTab is not changed here.
        /// </summary>
        private void CloseTab(TabViewModel obj)
        {
            obj.TabClosing();
            OpenTabs.Remove(obj);
        }

        public ICommand EditDatasetCommand { get; set; }
        public ICommand OpenProjectOptionsCommand { get; set; }

        private void EditDataset(DatasetViewModel obj)
        {
            // Shows only the dataset's name in a message box.
            MessageBox.Show("Dataset: " + obj.Name);
        }

        private void NewTimeplot()
        {
            var timeplot = m_TimeplotFactory(Project);
            AddTab(timeplot);
        }

        /// <summary>
        /// Relies on CanCancelAsyncOperation keeping the command disabled while m_CancelAction is
        /// null.
        /// </summary>
        private void CancelAsyncOperation()
        {
            m_CancelAction();
        }

        /// <summary>
        /// PublisherThread runs each handler synchronously on whatever thread published the event,
        /// so these handlers touch OpenTabs and bound properties from that thread.
        /// </summary>
        private void SetupEvents()
        {
            m_EventAggregator.GetEvent<DatasetDeletedEvent>().Subscribe(DatasetDeleted, ThreadOption.PublisherThread);
            m_EventAggregator.GetEvent<StatusMessageEvent>().Subscribe(OnStatusMessage, ThreadOption.PublisherThread);
            m_EventAggregator.GetEvent<ShowLoadingAnimationEvent>().Subscribe(DoShowLoadingAnimation,
                                                                              ThreadOption.PublisherThread);
            m_EventAggregator.GetEvent<ErrorLoggedEvent>().Subscribe(args => ErrorCount++,
                                                                     ThreadOption.PublisherThread);
            m_EventAggregator.GetEvent<OpenDatalistEvent>().Subscribe(OpenDatalist, ThreadOption.PublisherThread);

        }

        private void OpenDatalist(OpenDatalistEventArgs args)
        {
            // Nothing happens when no datalist tab is open, for example with no project loaded or
            // after its datalist tab has been closed.
            var listviewModel = OpenTabs.OfType<DatalistViewModel>().FirstOrDefault();
            if (listviewModel == null)
                return;
            // The datalist moves to the given series and start time, and its tab is then brought
            // to the front.
            listviewModel.SetSelection(args.Series, args.StartRecordTime);
            SelectedTab = listviewModel;
        }

        private void DatasetDeleted(DatasetDeletedEventArgs args)
        {
            // ToList copies the matching tabs first, because CloseTab removes them from OpenTabs
            // while the loop runs.
            foreach (var tab in OpenTabs.Where(t => t.UsesDataset(args.DatasetViewModel)).ToList())
                CloseTab(tab);
        }


        private void OnStatusMessage(string message)
        {
            StatusMessage = message;
        }

        private void DoShowLoadingAnimation(ShowLoadingAnimationEventArgs obj)
        {
            // The status text, the animation flag and the cancel action are all replaced together
            // by each event. Re-querying the command enables Cancel only when an action was
            // supplied.
            StatusMessage = obj.LoadingMessage;
            ShowLoadingAnimation = obj.ShowLoadingAnimation;
            m_CancelAction = obj.CancelAsyncOperation;
            CancelOperationCommand.RaiseCanExecuteChanged();
            RaisePropertyChanged(() => ShowLoadingAnimation);
        }


        /// <summary>
        /// Does nothing when no project is loaded. Otherwise the project closes itself before
        /// Project is cleared, and clearing it empties the tabs and selects the Home ribbon tab.
        /// </summary>
        internal void CloseProject()
        {
            if (Project != null)
            {
                // The tab count is logged before the setter clears OpenTabs.
                m_Logger.Debug("Closing project. {0} tabs to close.",OpenTabs.Count);
                Project.CloseProject();
                Project = null;
                RaisePropertyChanged(()=>IsProjectLoaded);
            }
        }

        public void NewProject()
        {
            // The description uses the local time in short date and time format, for example
            // "Created <date> <time>".
            var createdTime = DateTime.Now;
            var projectInfo = new ProjectInfo
            {
                Name = "Unnamed project",
                Description = string.Format("Created {0} {1}", createdTime.ToShortDateString(), createdTime.ToShortTimeString()),
                Path = GetNewProjectFilename(),
                CreatedTime = createdTime,
            };

            // The order matters: the schema is installed in the new file first, the project is
            // recorded in the repository next, and it is opened last.
            CreateProjectSchema(projectInfo);

            ApplicationRepository.AddProject(projectInfo);
            // Passing true skips the file-exists check, but the schema upgrade still runs.
            OpenProject(projectInfo, true);
        }

        /// <summary>
        /// A recent project whose file is gone is reported, removed from the repository, and not
        /// opened. Callers have already closed the previous project.
        /// </summary>
        private void OpenProject(ProjectInfo project, bool newProject)
        {

            if (!newProject && !File.Exists(project.Path))
            {
                MessageBox.Show("Project not found :(");
                ApplicationRepository.DeleteProject(project);
                return;
            }
            UpgradeProjectSchema(project);

            OpenProject(project);
        }

        private void OpenRecentProject(ProjectInfo project)
        {
            // The current project closes before the new one is tried, so a missing file leaves no
            // project open.
            CloseProject();
            OpenProject(project, false);
        }

        /// <summary>
        /// LastAccessed is saved before the view model is built. The factory's time in milliseconds
        /// is logged even if it throws, and in that case Project keeps its earlier value.
        /// </summary>
        private void OpenProject(ProjectInfo projectInfo)
        {
            projectInfo.LastAccessed = DateTime.Now;
            ApplicationRepository.UpdateProject(projectInfo);

            var startProjectTime = Stopwatch.StartNew();
            try
            {
                Project = m_ProjectFactory(projectInfo);
            }
            finally
            {
                m_Logger.Debug("m_ProjectFactory: {0}", startProjectTime.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// A null argument is ignored. The project is removed from the repository only after the
        /// user confirms with Yes.
        /// </summary>
        private void DeleteRecentProject(ProjectInfo project)
        {
            if (project == null)
                return;

            var deleteResult = MessageBox.Show("delete the project? really? Be warned: You'll have to reimport all datasets in the project if you change your mind.",
                "Are you sure?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (deleteResult == MessageBoxResult.Yes)
            {
                ApplicationRepository.DeleteProject(project);
            }
        }

        private void ShowPreferencesView()
        {
            // Each call makes a new preferences view model and shows it as a modal dialog.
            var model = m_PreferencesViewModelFactory();
            m_WindowManager.ShowDialog(model);
        }

        private bool CanCancelAsyncOperation()
        {
            return m_CancelAction != null;
        }

        private void ShowAboutView()
        {
            // A new About view model is made for each call and shown as a modal dialog.
            var model = new AboutViewModel();
            m_WindowManager.ShowDialog(model);
        }

        public void OpenExistingProject(string projectPath)
        {
            // A path that does not exist is ignored, and no message is shown.
            if (!File.Exists(projectPath))
                return;
            // Recent projects are matched by full path, ignoring case and trailing backslashes, so
            // C:\Data\a.dsproj matches c:\data\A.DSPROJ\.
            var projectInfo =
                ApplicationRepository.RecentProjects.FirstOrDefault(
                    p => string.Compare(Path.GetFullPath(p.Path).TrimEnd('\\'), Path.GetFullPath(projectPath).TrimEnd('\\'), StringComparison.InvariantCultureIgnoreCase) == 0);

            // An unknown file gets a new ProjectInfo that holds only its path and the file's
            // creation time.
            if (projectInfo == null)
            {
                projectInfo = new ProjectInfo
                {
                    Path = projectPath,
                    CreatedTime = File.GetCreationTime(projectPath),
                };
            }

            // The open project is closed first, as the Close Project command does.
            CloseProject();
            // The schema is upgraded before the project opens, as it is for recent projects.
            UpgradeProjectSchema(projectInfo);

            projectInfo.LastAccessed = DateTime.Now;
            OpenProject(projectInfo);
        }

        private static void UpgradeProjectSchema(ProjectInfo projectInfo)
        {
            ProjectSchemaManager.UpgradeSchema(projectInfo.Path);
        }

        private static void CreateProjectSchema(ProjectInfo projectInfo)
        {
            ProjectSchemaManager.InstallSchema(projectInfo.Path);
        }


        private string GetNewProjectFilename()
        {
            // One Replace runs for each invalid file-name character, so each of them is removed
            // from the machine name.
            string safeMachineName = Path.GetInvalidFileNameChars()
                .Aggregate(Environment.MachineName, (current, c) => current.Replace(c.ToString(), string.Empty));

            // The file name is the cleaned machine name plus a UTC timestamp to the second on the
            // 24-hour clock, placed in DefaultProjectsFolder. Two projects created in the same
            // second on one machine get the same path.
            string dateString = DateTime.UtcNow.ToString("yyyyMMddHHmmss");

            // The file gets the .dsproj extension and is placed in DefaultProjectsFolder.
            return Path.Combine(m_ApplicationResources.DefaultProjectsFolder,
                                string.Format("{0}_{1}.dsproj", safeMachineName, dateString));
        }
    }
}
