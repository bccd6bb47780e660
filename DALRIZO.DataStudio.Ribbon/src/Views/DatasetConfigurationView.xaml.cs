namespace DALRIZO.DataStudio.Ribbon.Views
{
    /// <summary>
    /// Interaction logic for DatasetConfigurationView.xaml
    /// </summary>
    public partial class DatasetConfigurationView
    {
        public DatasetConfigurationView()
        {
            // InitializeComponent loads the paired XAML and must run before any element is
            // accessed.
            InitializeComponent();
        }
    }
}
