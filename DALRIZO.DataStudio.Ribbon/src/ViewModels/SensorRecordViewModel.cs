/*
 * View model for one data record, built from the parameter values that belong to it. Timestamp,
 * record number and record status come from the first value. The three tag lists merge the tags of
 * all non-null values, and SensorStatus gives one status per distinct sensor description. AddTag
 * and RemoveTag change both the merged list and the matching list on every underlying value, then
 * raise a change notification for DataRecordTagsDescription, the text that summarises the tags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Model;
using Microsoft.Practices.Prism.ViewModel;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class SensorRecordViewModel : NotificationObject, ISelectable
    {
        /// <summary>
        /// One shared comparer decides tag equality for merging, adding and removing, so all three
        /// agree on which tags match.
        /// </summary>
        private static readonly TagDefinitionEqualityComparer s_TagDefEqualityComparer = new TagDefinitionEqualityComparer(); 

        public SensorRecordViewModel(IList<ParameterValueModelBase> values)
        {
            // The first element is used even if it is null. An empty list, or one whose first
            // element is null, yields DateTime.MinValue, record number 0 and a null record status.
            ParameterValueModelBase value = values.FirstOrDefault();
            Timestamp = value != null ? value.Timestamp : DateTime.MinValue;
            // The "u" format gives the universal sortable pattern yyyy-MM-dd HH:mm:ssZ.
            TimeString = Timestamp.ToString("u");
            RecordNumber = value != null ? value.RecordNumber : 0;
            Status = new StatusViewModel { Status = value != null ? value.RecordStatus : null, Source = "Record Status" };
            // Tags from all non-null values are merged, and duplicates are removed with the TagDefinition
            // comparer.
            RecordTags = values.Where(v => v != null).SelectMany(v => v.RecordTags).Distinct(s_TagDefEqualityComparer).ToList();
            SensorTags = values.Where(v => v != null).SelectMany(v => v.SensorTags).Distinct(s_TagDefEqualityComparer).ToList();
            ParameterTags = values.Where(v => v != null).SelectMany(v => v.ParameterTags).Distinct(s_TagDefEqualityComparer).ToList();
            if (values != null)
            {
                IEnumerable<ParameterValueModelBase> nonNullValues = values.Where(p => p != null);
                // SensorStatus is a deferred query over values, so every enumeration reads the
                // list again and creates new StatusViewModel objects. Distinct descriptions keep
                // the order in which they first appear, and each takes the output status of the
                // first value with that description. For example, descriptions A, B, A give two
                // entries: A with the first A's status, then B.
                SensorStatus =
                    nonNullValues.Select(p => p.SensorDescription).Distinct().Select(
                        p =>
                        {
                            ParameterValueModelBase item = nonNullValues.FirstOrDefault(e => e.SensorDescription == p);
                            IStatusElement outputStatus = item != null ? item.SensorOutputStatus : null;
                            return new StatusViewModel { Source = p, Status = outputStatus };
                        });
            }
            Values = values;
        }

        public DateTime Timestamp { get; private set; }
        public string TimeString { get; private set; }
        public long RecordNumber { get; private set; }

        public void AddTag(TagDefinition tag, ETagLevel level)
        {
            // The merged list is a separate list built by ToList in the constructor, so it has to
            // be updated alongside the values' own lists.
            GetTagList(level).AddDistinct(tag, s_TagDefEqualityComparer);
            AddTagsOnValues(tag, level);
            RaisePropertyChanged(() => DataRecordTagsDescription);
        }

        public void RemoveTag(TagDefinition tag, ETagLevel level)
        {
            GetTagList(level).Remove(tag, s_TagDefEqualityComparer);
            RemoveTagsOnValues(tag, level);
            RaisePropertyChanged(() => DataRecordTagsDescription);
        }

        private void RemoveTagsOnValues(TagDefinition tag, ETagLevel level)
        {
            ChangeTagsOnValues(level, s => s.Remove(tag, s_TagDefEqualityComparer));
        }

        private void AddTagsOnValues(TagDefinition tag, ETagLevel level)
        {
            ChangeTagsOnValues(level, s => s.AddDistinct(tag, s_TagDefEqualityComparer));
        }

        private void ChangeTagsOnValues(ETagLevel level, Action<IList<TagDefinition>> action)
        {
            foreach (ParameterValueModelBase value in Values.Where(v => v != null))
            {
                // Any level other than Record and Sensor falls through to the parameter lists.
                // GetTagList uses the same mapping, and the two must stay in step.
                switch (level)
                {
                    case ETagLevel.Record:
                        action.Invoke(value.RecordTags);
                        break;
                    case ETagLevel.Sensor:
                        action.Invoke(value.SensorTags);
                        break;
                    default:
                        action.Invoke(value.ParameterTags);
                        break;
                }
            }
        }

        private IList<TagDefinition> GetTagList(ETagLevel level)
        {
            switch (level)
            {
                case ETagLevel.Record:
                    return RecordTags;
                case ETagLevel.Sensor:
                    return SensorTags;
                default:
                    return ParameterTags;
            }
        }

        public IList<TagDefinition> RecordTags { get; private set; }
        public IList<TagDefinition> SensorTags { get; private set; }
        public IList<TagDefinition> ParameterTags { get; private set; }

        public StatusViewModel Status { get; set; }                                                                                                                                     
        public IEnumerable<StatusViewModel> SensorStatus { get; private set; }

        public string DataRecordTagsDescription
        {
            get
            {
                // Builds one line per non-empty level, joined by newlines, with record-level tags
                // labelled "Dataset" and each tag written through its ToString. For record tags x
                // and y and no others the result is "Dataset: x, y"; with no tags it is empty.
                var tagDescriptions = new List<string>();
                if (RecordTags.Any())
                {
                    tagDescriptions.Add(string.Format("Dataset: {0}", string.Join(", ", RecordTags)));
                }
                if (SensorTags.Any())
                {
                    tagDescriptions.Add(string.Format("Sensor: {0}", string.Join(", ", SensorTags)));
                }
                if (ParameterTags.Any())
                {
                    tagDescriptions.Add(string.Format("Parameter: {0}", string.Join(", ", ParameterTags)));
                }
                return string.Join("\n", tagDescriptions);
            }
        }

        public IList<ParameterValueModelBase> Values { get; private set; }

        private ObservableCollection<TagDefinition> CreateObservableTagCollection(IEnumerable<TagDefinition> list)
        {
            var observableCollection = new ObservableCollection<TagDefinition>(list);
            observableCollection.CollectionChanged += TagsListCollectionChanged;
            return observableCollection;
        }

        private void TagsListCollectionChanged(object s, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => DataRecordTagsDescription);
        }
    }
}
