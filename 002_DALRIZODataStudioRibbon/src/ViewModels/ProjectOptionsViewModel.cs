using System.Threading.Tasks;
using System.Windows.Input;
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
        private bool m_IsVacuuming;

        public ProjectOptionsViewModel(ProjectViewModel project, IExceptionHandler exceptionHandler)
        {
            m_Project = project;
            m_ExceptionHandler = exceptionHandler;
            Header = "Project Config";
            Closeable = true;
            ImageSource = ImageUri.GetImageUri("48x48/Toolbox1.png");
            VacuumCommand = new DelegateCommand(Vacuum, () => !m_IsVacuuming);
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

        private void Vacuum()
        {
            m_IsVacuuming = true;
            VacuumCommand.RaiseCanExecuteChanged();
            m_Project.VacuumProject().ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        m_ExceptionHandler.LogTaskException(t);
                    m_IsVacuuming = false;
                    VacuumCommand.RaiseCanExecuteChanged();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
