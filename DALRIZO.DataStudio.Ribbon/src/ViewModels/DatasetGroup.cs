/*
 * Ribbon group for one dataset, labelled with the dataset's alias, or its name when the alias is
 * null or empty. It holds two buttons, Export to CSV and Show Config. Each passes the dataset as
 * the parameter to a command owned by the project or the shell. A change to the dataset's Name or
 * Alias recomputes the label, so the group stays in sync while it exists.
 */
using System.ComponentModel;
using DALRIZO.DataStudio.Ribbon.Images;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class DatasetGroup : GroupData
    {
        private readonly ShellViewModel m_Shell;
        private readonly ProjectViewModel m_Project;
        private readonly DatasetViewModel m_Dataset;

        public DatasetGroup(ShellViewModel shell, ProjectViewModel project, DatasetViewModel dataset)
            : base(string.Empty)
        {
            // The base constructor receives an empty label. The real label is assigned just below,
            // once the dataset is known.
            m_Shell = shell;
            m_Project = project;
            m_Dataset = dataset;
            m_Dataset.PropertyChanged += DatasetPropertyChanged;

            // Alias wins whenever it has text. For example, name "Run1" with alias "" gives
            // "Run1", and with alias "Hot" gives "Hot".
            Label = string.IsNullOrEmpty(m_Dataset.Alias) ? m_Dataset.Name : m_Dataset.Alias;
            // The commands come from the project and the shell. This group only supplies the
            // dataset as the parameter.
            ControlDataCollection.Add(new ButtonData
                                          {
                                              Label = "Export to CSV", 
                                              LargeImage = ImageUri.GetImageUri("48x48/spreadsheet-48x48.png"),
                                              Command = m_Project.ExportDatasetCommand,
                                              CommandParameter = dataset
                                          });
            ControlDataCollection.Add(new ButtonData
                                          {
                                              Label = "Show Config", 
                                              LargeImage = ImageUri.GetImageUri("48x48/Puzzles.png"),
                                              Command = m_Shell.ShowDatasetConfigCommand,
                                              CommandParameter = dataset
                                          });
        }

        private void DatasetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Name and Alias affect the label. Changes to other properties are ignored.
            switch (e.PropertyName)
            {
                case "Name":
                case "Alias":
                    Label = string.IsNullOrEmpty(m_Dataset.Alias) ? m_Dataset.Name : m_Dataset.Alias;
                    break;
            }
        }
    }
}
