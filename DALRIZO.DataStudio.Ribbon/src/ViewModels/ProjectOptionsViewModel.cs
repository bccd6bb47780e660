using System.Threading.Tasks;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Ribbon.Images;
using Microsoft.Practices.Prism.Commands;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// The "Project Config" tab: the project's name and description, its tag definitions, and
    /// compacting the project file.
    /// </summary>
    public class ProjectOptionsViewModel : TabViewModel
    {
        private readonly ProjectViewModel m_Project;
        private readonly IExceptionHandler m_ExceptionHandler;

        public ProjectOptionsViewModel(ProjectViewModel project, IExceptionHandler exceptionHandler)
        {
            m_Project = project;
            m_ExceptionHandler = exceptionHandler;
            Header = "Project Config";
            Closeable = true;
            ImageSource = ImageUri.GetImageUri("48x48/Toolbox1.png");
            // A failed vacuum is logged on the UI thread, like the other task errors.
            VacuumCommand = new DelegateCommand(() => m_Project.VacuumProject().ContinueWith(
                t => m_ExceptionHandler.LogTaskException(t), TaskScheduler.FromCurrentSynchronizationContext()));
        }

        public ProjectViewModel Project
        {
            get { return m_Project; }
        }

        public TagConfiguratiornViewModel TagConfig
        {
            get { return m_Project.TagConfig; }
        }

        public DelegateCommand VacuumCommand { get; private set; }
    }
}
