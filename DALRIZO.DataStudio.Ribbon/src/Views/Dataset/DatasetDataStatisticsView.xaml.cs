namespace DALRIZO.DataStudio.Ribbon.Views.Dataset
{
    /// <summary>
    /// Interaction logic for DatasetDataStatisticsView.xaml
    /// </summary>
    public partial class DatasetDataStatisticsView
    {
        /// <summary>
        /// The base type UserControl comes from the XAML root through the generated partial class.
        /// </summary>
        public DatasetDataStatisticsView()
        {
            InitializeComponent();
        }
    }
}
