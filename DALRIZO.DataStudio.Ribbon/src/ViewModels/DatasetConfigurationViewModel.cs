/*
 * Tab that shows one dataset's configuration values and offers commands to export that dataset to
 * CSV or delete it through the project. The tab header follows the dataset's DisplayName while the
 * tab is open. Closing the tab unsubscribes from the dataset, and the tab reports that it uses
 * only that dataset.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Images;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Input;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class DatasetConfigurationViewModel : TabViewModel
    {
        private readonly ProjectViewModel m_Project;
        private readonly DatasetViewModel m_Dataset;

        public DatasetConfigurationViewModel(ProjectViewModel project, DatasetViewModel dataset)
        {
            m_Project = project;
            m_Dataset = dataset;
            // Subscribed here and removed in TabClosing. Until then, the dataset holds a reference
            // to this tab.
            m_Dataset.PropertyChanged += DatasetPropertyChanged;

            Header = GetHeader();
            Closeable = true;
            ImageSource = ImageUri.GetImageUri("48x48/Puzzles.png");
            // Both commands always act on the dataset given here, not on a parameter.
            ExportToCsvCommand = new DelegateCommand(() => m_Project.ExportToCsv(m_Dataset));
            DeleteDatasetCommand = new DelegateCommand(() => m_Project.DeleteDataset(m_Dataset));
        }

        public DatasetViewModel Dataset { get { return m_Dataset; } }

        public ReadOnlyObservableCollection<ConfigurationValue> Configuration
        {
            get { return m_Dataset.Configuration; }
        }

        public ICommand DeleteDatasetCommand { get; set; }

        public ICommand ExportToCsvCommand { get; set; }

        public override void TabClosing()
        {
            m_Dataset.PropertyChanged -= DatasetPropertyChanged;
        }

        /// <summary>
        /// Reference equality: only this exact view model instance matches.
        /// </summary>
        public override bool UsesDataset(DatasetViewModel dataset)
        {
            return dataset == m_Dataset;
        }

        private void DatasetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property change leaves the header unchanged. A null PropertyName would
            // throw here.
            if (e.PropertyName.Equals("DisplayName"))
                Header = GetHeader();
        }

        private string GetHeader()
        {
            return string.Format("{0} Configuration", m_Dataset.DisplayName);
        }
    }
}
