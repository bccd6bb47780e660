/*
 * Code-behind for the dataset ribbon group that only loads its XAML.
 */
namespace DALRIZO.DataStudio.Ribbon.Views
{
    public partial class DatasetRibbonGroupView
    {
        public DatasetRibbonGroupView()
        {
            InitializeComponent();
        }
    }
}
