/*
 * Shell ribbon window that stores the UI thread's task scheduler in the shared application
 * resources before loading its XAML.
 */
using System.Threading.Tasks;
using System.Windows;
using DALRIZO.DataStudio.Infrastructure;
using System.Windows.Controls.Ribbon;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : RibbonWindow
    {
        #region construction

        public ShellView(ApplicationResources ar)
        {
            // This must run on the UI thread, because FromCurrentSynchronizationContext throws
            // when there is no current synchronization context.
            ar.UiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            InitializeComponent();
        }

        #endregion
    }
}
