/*
 * Fills the shell's ribbon with its Home, Project and Graphs tabs, in that order, plus an
 * application menu with Help and Exit buttons. It listens to the shell view model so that loading
 * or unloading a project updates the Project tab and turns the Graphs tab on or off.
 */
using System.Diagnostics;
using System.IO;

using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Ribbon.Images;
using DALRIZO.DataStudio.Ribbon.ViewModels;

using ComponentModel = System.ComponentModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class ShellRibbon : RibbonData
    {
        private readonly IApplicationResources m_ApplicationResources;

        private readonly ShellViewModel m_ShellViewModel;

        public ShellRibbon(IApplicationResources applicationResources, ShellViewModel shellViewModel)
        {
            m_ApplicationResources = applicationResources;
            m_ShellViewModel = shellViewModel;
            // The tabs are added in the order they appear on the ribbon.
            HomeTab = new HomeTab(shellViewModel);
            TabDataCollection.Add(HomeTab);
            ProjectTab = new ProjectTab(shellViewModel);
            TabDataCollection.Add(ProjectTab);
            // Has to come after the shell view model field is assigned, since CreateGraphTab reads
            // the command from that field.
            GraphTab = CreateGraphTab();
            TabDataCollection.Add(GraphTab);

            var appMenuData = new ApplicationMenuItemData();
            appMenuData.ControlDataCollection.Add(new ButtonData
            {
                SmallImage = ImageUri.GetImageUri("16x16/Help_Circle_Blue.png"),
                LargeImage = ImageUri.GetImageUri("48x48/Help_Circle_Blue.png"),
                Label = "Help",
                Command = new Microsoft.Practices.Prism.Commands.DelegateCommand(LaunchHelp, 
                    () => File.Exists(m_ApplicationResources.HelpFilePath))
            });
            appMenuData.ControlDataCollection.Add(new ButtonData
            {
                SmallImage = ImageUri.GetImageUri("16x16/Shutdown_Circle_Red.png"),
                LargeImage = ImageUri.GetImageUri("48x48/Shutdown_Circle_Red.png"),
                Label = "Exit",
                Command = shellViewModel.ExitCommand
            });
            ApplicationMenuData = appMenuData;

            // Subscribes to the shell view model, which keeps this ribbon reachable from it for as
            // long as it lives.
            shellViewModel.PropertyChanged +=  ShellViewModelPropertyChanged;
        }

        private void LaunchHelp()
        {
            var helpFile = m_ApplicationResources.HelpFilePath;
            // Checked again here because the file may have been removed after the button was
            // enabled.
            if (File.Exists(helpFile))
            {
                // Passing a file path opens it with the program the operating system associates
                // with that file type.
                Process.Start(helpFile);
            }
        }

        public HomeTab HomeTab { get; private set; }
        public TabData GraphTab { get; private set; }
        public ProjectTab ProjectTab { get; private set; }

        private TabData CreateGraphTab()
        {
            var graphTab = new TabData("Graphs");
            var groupData = new GroupData(string.Empty);
            groupData.ControlDataCollection.Add(new ButtonData
            {
                Label = "New Timeplot",
                LargeImage = ImageUri.GetImageUri("48x48/LineChart48x48.png"),
                Command = m_ShellViewModel.NewTimeplotCommand
            });

            graphTab.GroupDataCollection.Add(groupData);
            // Starts disabled because no project is loaded when the ribbon is built;
            // ShellViewModelPropertyChanged enables it.
            graphTab.IsEnabled = false;

            return graphTab;
        }

        public void ShellViewModelPropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Project"))
            {
                var projectLoaded = m_ShellViewModel.Project != null;

                // A null project is passed on too, so the Project tab also learns when a project
                // is unloaded.
                ProjectTab.Project = m_ShellViewModel.Project;
                
                GraphTab.IsEnabled = projectLoaded; 
            }
        }
    }
}
