/*
 * Code-behind for a ribbon tab whose content is declared in XAML and loaded by
 * InitializeComponent.
 */
using System.Windows.Controls.Ribbon;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    /// <summary>
    /// Interaction logic for GraphRibbonTabView.xaml
    /// </summary>
    public partial class GraphRibbonTabView : RibbonTab
    {
        public GraphRibbonTabView()
        {
            InitializeComponent();
        }
    }
    
}
