/*
 * Code-behind that only runs InitializeComponent to build the control from its XAML markup.
 */
using System.Windows.Controls;

namespace DALRIZO.DataStudio.Ribbon.Views.Config
{
    /// <summary>
    /// Interaction logic for DatasetManagementView.xaml
    /// </summary>
    public partial class DatasetManagementView : UserControl
    {
        public DatasetManagementView()
        {
            InitializeComponent();
        }
    }
}
