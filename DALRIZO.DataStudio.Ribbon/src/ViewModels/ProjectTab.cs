/*
 * Ribbon tab model that shows one project as a ProjectInformationGroup followed by one
 * DatasetGroup per dataset, rebuilt whenever the project's Datasets collection changes. The tab is
 * disabled while no project is set.
 */
using System.Collections.Specialized;
using System.Linq;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class ProjectTab : TabData
    {
        private readonly ShellViewModel m_ShellViewModel;
        private ProjectViewModel m_Project;

        public ProjectTab(ShellViewModel shellViewModel) : base("Project")
        {
            m_ShellViewModel = shellViewModel;
            IsEnabled = false;
        }

        public ProjectViewModel Project
        {
            get { return m_Project; }
            set
            {
                // Switching projects first clears the groups and unsubscribes from the old
                // project's Datasets, so changes there no longer rebuild this tab. Assigning null
                // leaves the tab empty and disabled.
                if (m_Project != value)
                {
                    IsEnabled = value != null;
                    if (m_Project != null)
                    {
                        GroupDataCollection.Clear();
                        m_Project.Datasets.CollectionChanged -= DatasetsCollectionChanged;
                    }
                    m_Project = value;
                    if (m_Project != null)
                    {
                        GroupDataCollection.Add(new ProjectInformationGroup(m_ShellViewModel, m_Project));
                        UpdateDatasetGroups();
                        m_Project.Datasets.CollectionChanged += DatasetsCollectionChanged;
                    }
                }
            }
        }

        public void DatasetsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateDatasetGroups();
        }

        private void UpdateDatasetGroups()
        {
            // Every change rebuilds all dataset groups, whatever the change kind. The information
            // group stays and remains first.
            RemoveAllButInformationTab();
            foreach (var datasetGroup in m_Project.Datasets.Select(d => new DatasetGroup(m_ShellViewModel, m_Project, d)))
            {
                GroupDataCollection.Add(datasetGroup);
            }
        }

        private void RemoveAllButInformationTab()
        {
            // ToList takes a snapshot, so groups can be removed without changing the collection
            // being enumerated.
            var removeData = GroupDataCollection.Where(t => !(t is ProjectInformationGroup)).ToList();
            foreach (var data in removeData)
            {
                GroupDataCollection.Remove(data);
            }
        }
    }
}
