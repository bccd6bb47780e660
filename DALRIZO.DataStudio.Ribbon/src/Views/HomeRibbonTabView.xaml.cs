/*
 * Code-behind for the home ribbon tab that only loads its XAML.
 */
namespace DALRIZO.DataStudio.Ribbon.Views
{
    public partial class HomeRibbonTabView
    {
        public HomeRibbonTabView()
        {
            InitializeComponent();
        }
    }
}
