/*
 * Code-behind for a WPF ribbon tab; the constructor only loads the tab's XAML-defined content
 * through InitializeComponent.
 */
using System.Windows.Controls.Ribbon;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    /// <summary>
    /// Interaction logic for ProjectRibbonTabView.xaml
    /// </summary>
    public partial class ProjectRibbonTabView : RibbonTab
    {
        public ProjectRibbonTabView()
        {
            InitializeComponent();
        }
    }
}
