/*
 * Code-behind for a parameter tree that turns a double-click into an exclusive selection of one
 * parameter series.
 */
using System.Linq;
using System.Windows.Controls;
using DALRIZO.DataStudio.Ribbon.ViewModels;

namespace DALRIZO.DataStudio.Ribbon.Views.Dataset
{
    /// <summary>
    /// Interaction logic for ParameterListingUserControl.xaml
    /// </summary>
    public partial class ParameterListingUserControl : UserControl
    {
        public ParameterListingUserControl()
        {
            InitializeComponent();
        }

        private void TreeViewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var paramSeries = this.treeView.SelectedItem as CheckableParameterSeriesViewModel;
            var listingViewModel = this.DataContext as ParameterListingViewModelBase;

            // Acts only when the selected node is a parameter series, not a sensor, and the
            // DataContext is a listing view model.
            if (paramSeries != null && listingViewModel != null)
            {
                // Unchecking each sensor passes false to all of its series across every dataset,
                // so afterwards only the double-clicked series is checked.
                foreach (var sensor in listingViewModel.Dataset.SelectMany(d => d.Sensors))
                    sensor.IsChecked = false;

                paramSeries.IsChecked = true;
            }
        }
    }
}
