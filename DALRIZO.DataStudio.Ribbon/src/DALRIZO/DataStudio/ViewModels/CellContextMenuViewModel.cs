/*
 * Builds the tag context menu for the selected grid records. SetParameterValues rebuilds MenuItems
 * from the selection: an info line when more than one record is selected, then Dataset, Sensor and
 * Parameter lists with one check item per tag. A tag shows as checked when any parameter value of
 * a selected record already carries it at that level. Checking or unchecking publishes a
 * TagValuesBetweenRecordNumbersEvent first and then adds or removes the tag on each selected item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Events;
using DALRIZO.DataStudio.Ribbon.ViewModels;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.ViewModels
{
    public class CellContextMenuViewModel : NotificationObject
    {
        private readonly IEnumerable<TagDefinition> m_Tags;
        private readonly IEnumerable<ParameterSeries> m_Parameters;
        private readonly IApplicationResources m_ApplicationResources;
        private readonly TagValuesBetweenRecordNumbersEvent m_TagEvent;

        public CellContextMenuViewModel(IEnumerable<TagDefinition> tags, IEnumerable<ParameterSeries> parameters, IEventAggregator eventAggregator, IApplicationResources applicationResources)
        {
            m_Tags = tags;
            m_Parameters = parameters;
            m_ApplicationResources = applicationResources;
            m_TagEvent = eventAggregator.GetEvent<TagValuesBetweenRecordNumbersEvent>();
            MenuItems = new ObservableCollection<MenuItemViewModel>();
        }

        public ObservableCollection<MenuItemViewModel> MenuItems { get; private set; }

        /// <summary>
        /// Clears the menu before anything else, so an empty selection leaves an empty menu instead
        /// of the previous one.
        /// </summary>
        public void SetParameterValues(IEnumerable<ISelectable> values)
        {
            MenuItems.Clear();

            // The selection is copied into a list once, so the menu item callbacks enumerate the
            // same records each time they run.
            var selectedItems = values.ToList();
            if (selectedItems.Count == 0)
            {
                return;
            }

            if (selectedItems.Count > 1)
            {
                MenuItems.Add(new InfoMenuItemViewModel(string.Format("{0} records selected", selectedItems.Count)));
            }

            // The "Dataset" list maps to record-level tags; the other two lists use the level
            // named in their label.
            MenuItems.Add(new ListMenuItemViewModel("Dataset", GetTagMenuItems(selectedItems, ETagLevel.Record)));
            MenuItems.Add(new ListMenuItemViewModel("Sensor", GetTagMenuItems(selectedItems, ETagLevel.Sensor)));
            MenuItems.Add(new ListMenuItemViewModel("Parameter", GetTagMenuItems(selectedItems, ETagLevel.Parameter)));
        }

        /// <summary>
        /// Tags are sorted by name so the three lists show them in the same order; with no tag
        /// definitions each list is empty.
        /// </summary>
        private CheckMenuItemViewModel[] GetTagMenuItems(IEnumerable<ISelectable> selectedItems, ETagLevel level)
        {
            if (m_Tags == null)
            {
                return new List<CheckMenuItemViewModel>().ToArray();
            }

            var menuItems = new List<CheckMenuItemViewModel>();
            foreach (var tag in m_Tags.OrderBy(t => t.TagName))
            {
                // Collects the values of every parameter series whose record number matches a
                // selected record; the query runs again for each tag when GetIsChecked enumerates
                // it.
                var parameters = from ps in m_Parameters
                                 from p in ps.Values.Values
                                 where selectedItems.Any(s => s.RecordNumber == p.RecordNumber)
                                 select p;
                // For example, with records 5 and 7 selected and a tag on record 7's sensor tags
                // only, that tag is checked in the Sensor list and unchecked in the other two.
                var isChecked = GetIsChecked(level, parameters, tag);
                // The callbacks keep the selection, tag and level, so the item acts on the records
                // that were selected when the menu was built.
                var item = new CheckMenuItemViewModel(tag.TagName, isChecked, () => TagChecked(selectedItems, tag, level), () => TagUnchecked(selectedItems, tag, level));

                menuItems.Add(item);
            }

            return menuItems.ToArray();
        }

        private static bool GetIsChecked(ETagLevel level, IEnumerable<ParameterValueModelBase> selectedParameters, TagDefinition tag)
        {
            switch (level)
            {
                case ETagLevel.Record:
                    // Each level looks at its own tag collection on the value, so a tag set at one
                    // level does not mark it as set at another.
                    return selectedParameters.Any(p => p.RecordTags.Contains(tag));
                case ETagLevel.Sensor:
                    return selectedParameters.Any(p => p.SensorTags.Contains(tag));
                case ETagLevel.Parameter:
                    return selectedParameters.Any(p => p.ParameterTags.Contains(tag));
                default:
                    return false;
            }
        }

        private void TagChecked(IEnumerable<ISelectable> selectedItems, TagDefinition tag, ETagLevel level)
        {
            // The event goes out before the items change, so subscribers see the tag action while
            // the selected items still have their old tags.
            PublishTagValueEvent(tag, selectedItems, level, ETagAction.Add);

            foreach (var p in selectedItems)
            {
                p.AddTag(tag, level);
            }
        }

        private void TagUnchecked(IEnumerable<ISelectable> selectedItems, TagDefinition tag, ETagLevel level)
        {
            PublishTagValueEvent(tag, selectedItems, level, ETagAction.Remove);

            foreach (var p in selectedItems)
            {
                p.RemoveTag(tag, level);
            }
        }

        private void PublishTagValueEvent(TagDefinition tag, IEnumerable<ISelectable> selectedItems, ETagLevel level, ETagAction action)
        {
            // RecordNumbers is a lazy projection over the selection and the whole parameter series
            // list goes out as Series, so subscribers get every series along with the record
            // numbers the tag applies to.
            m_TagEvent.Publish(new TagValuesBetweenRecordsByRecordNumberEventArgs {Series = m_Parameters, Tag = tag, Action = action, TagLevel = level, RecordNumbers = selectedItems.Select(s => s.RecordNumber)});
        }
    }
}
