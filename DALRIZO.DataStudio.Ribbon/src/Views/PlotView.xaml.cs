using System.Windows.Controls;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    /// <summary>
    /// Interaction logic for PlotView.xaml
    /// </summary>
    public partial class PlotView : UserControl
    {
        public PlotView()
        {
            // InitializeComponent loads the XAML, so it must run before anything else in the view.
            InitializeComponent();
        }
    }
}
