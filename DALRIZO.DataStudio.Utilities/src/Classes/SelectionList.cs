/*
 * Wraps each item of T in a SelectionItem so it can be selected. Raises PropertyChanged for
 * "SelectedItems" whenever any wrapper reports a change. Only wrappers added by the constructor or
 * by this AddRange are subscribed; items added through inherited List methods are not.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    public class SelectionList<T> : List<SelectionItem<T>>, INotifyPropertyChanged
    {
        public SelectionList()
        {
        }

        public SelectionList(IEnumerable<T> list) : base(ToSelectionList(list))
        {
            foreach (var item in this)
            {
                item.PropertyChanged += ItemPropertyChanged;
            }
        }

        static IEnumerable<SelectionItem<T>> ToSelectionList(IEnumerable<T> list)
        {
            // ToList materialises the wrappers, so the instances that get subscribed are the same
            // ones stored in the list rather than fresh ones from a re-run Select.
            return list.Select(x => new SelectionItem<T>(x)).ToList();
        }

        public void AddRange(IEnumerable<T> items)
        {
            var newItems = ToSelectionList(items);
            foreach (var item in newItems)
            {
                item.PropertyChanged += ItemPropertyChanged;
            }
            base.AddRange(newItems);
        }

        public IEnumerable<T> SelectedItems
        {
            // Evaluated lazily, so each enumeration reflects the selection state at that moment.
            get { return this.Where(x => x.IsSelected).Select(x => x.Item); }
        }

        public IEnumerable<T> AllItems
        {
            get { return this.Select(x => x.Item); }
        }

        void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var handler = PropertyChanged;
            // Any property change on any wrapper is reported as a SelectedItems change, not just a
            // change in selection.
            if (handler != null) handler(this, new PropertyChangedEventArgs("SelectedItems"));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
