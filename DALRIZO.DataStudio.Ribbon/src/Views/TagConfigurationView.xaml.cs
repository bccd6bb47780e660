namespace DALRIZO.DataStudio.Ribbon.Views
{
    /// <summary>
    /// Interaction logic for TagConfigurationView.xaml
    /// </summary>
    public partial class TagConfigurationView
    {
        public TagConfigurationView()
        {
            // The named element root stays null until InitializeComponent has loaded the XAML.
            InitializeComponent();
        }
    }
}
