/*
 * Builds the ribbon group that shows a project's name and description and offers import and
 * configuration buttons. The constructor creates two text blocks from the project's current
 * values, then keeps their labels in step by listening to the project's PropertyChanged events.
 * The import control is a split button whose main action uses the project's first data importer
 * and whose drop-down lists the remaining importers, each with an icon from
 * DataImporterToImageSourceCoverter. The configuration button reuses the shell's project options
 * command, so this group adds no behaviour of its own there.
 */
using System;
using System.Globalization;
using System.Linq;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Ribbon.Converters;
using DALRIZO.DataStudio.Ribbon.Images;
using Microsoft.Practices.Prism.Commands;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class ProjectInformationGroup : GroupData
    {
        /// <summary>
        /// Read by the builder methods, so it must be assigned before they are called in the
        /// constructor.
        /// </summary>
        private readonly ProjectViewModel m_Project;

        public ProjectInformationGroup(ShellViewModel shell, ProjectViewModel project)
            : base("Project Information")
        {
            m_Project = project;

            var nameText = CreateNameTextBoxData();
            var descText = CreateDescriptionTextBoxData();

            // The handler is not detached anywhere in this class, so the project holds a reference
            // to this group for as long as the project lives.
            m_Project.PropertyChanged +=
                (s, e) =>
                    {
                        // Other property names are ignored; only these two labels follow the
                        // project.
                        switch (e.PropertyName)
                        {
                            case "Name":
                                nameText.Label = m_Project.Name;
                                break;
                            case "Description":
                                descText.Label = m_Project.Description;
                                break;
                        }
                    };

            // Controls appear in the order they are added: name, description, import, then project
            // config.
            ControlDataCollection.Add(nameText);
            ControlDataCollection.Add(descText);
            ControlDataCollection.Add(CreateImportDatasetButtonData());

            ControlDataCollection.Add(
                new ButtonData
                    {
                        Label = "Project Config",
                        LargeImage = ImageUri.GetImageUri("48x48/Toolbox1.png"),
                        Command = shell.OpenProjectOptionsCommand
                    });
        }

        private TextBlockData CreateNameTextBoxData()
        {
            return new TextBlockData
                    {
                        Label = m_Project.Name
                    };
        }

        private TextBlockData CreateDescriptionTextBoxData()
        {
            return new TextBlockData
            {
                Label = m_Project.Description
            };
        }

        private SplitButtonData CreateImportDatasetButtonData()
        {
            var conv = new DataImporterToImageSourceCoverter();

            // Skip(1) leaves out the first importer because it becomes the split button's main
            // action; the query is lazy and only runs in the foreach below.
            var menuItems = m_Project.DataImporters
                .Skip(1)
                .Select(i => new MenuButtonData
                                {
                                    Label = GetImporterLabel(i),
                                    SmallImage = (Uri)conv.Convert(i, typeof(Uri), null, CultureInfo.InvariantCulture),
                                    Command = new DelegateCommand(() => m_Project.ImportDataSet(i))
                                });

            // First() throws when the project has no importers, so at least one importer is
            // required.
            var defaultImporter = m_Project.DataImporters.First();
            var importButton = new SplitButtonData
                {
                    IsCheckable = true,
                    Label = GetImporterLabel(defaultImporter),
                    LargeImage = (Uri)conv.Convert(defaultImporter, typeof(Uri), null, CultureInfo.InvariantCulture),
                    Command = new DelegateCommand(() => m_Project.ImportDataSet(defaultImporter))
                };

            foreach (var i in menuItems)
                importButton.ControlDataCollection.Add(i);

            return importButton;
        }

        static string GetImporterLabel(IDataImporter i)
        {
            // E.g. an importer named "Sensor" gives "Import Sensor Data".
            return string.Format("Import {0} Data", i.Name);
        }
    }
}
