/*
 * Wraps a Dataset for binding, with most properties reading straight through to it and each of its
 * PropertyChanged events raised again under the same name so bindings refresh. A change to Name or
 * Alias also resets the editable AliasText to the stored alias and refreshes DisplayName.
 * AliasText can be edited freely and reaches the dataset only when ApplyAliasCommand runs. Tag and
 * export calls go to the dataset, and its tasks are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.DataExport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Utilities.Classes;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class DatasetViewModel:NotificationObject
    {
        private readonly Dataset m_Dataset;
        public DatasetViewModel(Dataset dataset)
        {
            m_Dataset = dataset;
            m_Dataset.PropertyChanged += (s, e) =>
                                             {
                                                 // Any unapplied text in AliasText is replaced by the
                                                 // dataset's current alias.
                                                 switch (e.PropertyName)
                                                 {
                                                     case "Name":
                                                     case "Alias":
                                                         AliasText = Alias;
                                                         RaisePropertyChanged(() => DisplayName);
                                                         break;
                                                 }
                                                 // Every change is raised again under its own name,
                                                 // which matches the pass-through properties below.
                                                 RaisePropertyChanged(e.PropertyName);
                                             };
            // Sensors is built from dataset.Sensors, with a SensorViewModel made from each
            // SensorReadings by the lambda.
            Sensors = new ObservableViewModelCollection<SensorViewModel, SensorReadings>(dataset.Sensors,
                                                                                         s => new SensorViewModel(s));
            // The read-only wrapper shows changes to the dataset's configuration collection but
            // allows no edits through this view model.
            Configuration = new ReadOnlyObservableCollection<ConfigurationValue>(m_Dataset.ConfigurationProperties);

            ApplyAliasCommand = new MyDelegateCommand(ApplyAlias);
        }

        /// <summary>
        /// The dataset's own Alias change, if it raises one, comes back through the handler in the
        /// constructor.
        /// </summary>
        private void ApplyAlias()
        {
            m_Dataset.UpdateAlias(AliasText);
        }

        public ICommand ApplyAliasCommand { get; private set; }

        internal Dataset Dataset { get { return m_Dataset; } }

        /// <summary>
        /// Falls back to Name when Alias is null or empty, so a dataset with no alias and Name
        /// "Run1" shows "Run1".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(Alias)) return Alias;
                return Name;
            }
        }

        public string Alias { get { return m_Dataset.Alias; } }
        public string Name { get { return m_Dataset.Name; } }
        public string Group { get { return m_Dataset.Group; } }
        public int NumberOfRecords { get { return m_Dataset.NumberOfRecords; } }
        public string ShortPeriod { get { return m_Dataset.ShortPeriod; } }
        public string Period { get { return m_Dataset.Period; } }
        /// <summary>
        /// AliasText stays null until the dataset first reports a Name or Alias change.
        /// </summary>
        public string AliasText { get; set; }

        /// <summary>
        /// The overloads taking timestamps tag records within a time range, and the others tag
        /// records by record number. Each one returns the dataset's task without awaiting it.
        /// </summary>
        public Task AddTag(TagDefinition tag, DateTime fromTimestamp, DateTime toTimestamp)
        {
            return m_Dataset.AddTagOnRecords(tag, fromTimestamp, toTimestamp);
        }

        public Task RemoveTag(TagDefinition tag, DateTime fromTimestamp, DateTime toTimestamp)
        {
            return m_Dataset.RemoveTagOnRecords(tag, fromTimestamp, toTimestamp);
        }

        public Task AddTag(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_Dataset.AddTagOnRecords(tag, recordNumbers);
        }

        public Task RemoveTag(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_Dataset.RemoveTagOnRecords(tag, recordNumbers);
        }

        public ObservableCollection<SensorViewModel> Sensors { get; set; }

        public ReadOnlyObservableCollection<ConfigurationValue> Configuration { get; private set; }

        /// <summary>
        /// Export work, progress reporting and cancellation are all left to the dataset.
        /// </summary>
        public Task ExportDataset(IDataExporter exporter, string filename, DispatchingDelegateProgress<IDataProgress> progress, CancellationToken token)
        {
            return m_Dataset.ExportDataset(exporter, filename, progress, token);
        }
    }
}
