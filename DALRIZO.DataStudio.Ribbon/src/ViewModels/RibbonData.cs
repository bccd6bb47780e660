/*
 * Holds the data a ribbon is built from: a tab collection, a contextual tab group collection and
 * the application menu.
 */
using System.Collections.ObjectModel;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class RibbonData : NotificationObject
    {
        /// <summary>
        /// Both collections start empty and non-null, so derived classes can add tabs in their
        /// constructors straight away.
        /// </summary>
        public RibbonData()
        {
            TabDataCollection = new ObservableCollection<TabData>();
            ContextualTabGroupDataCollection = new ObservableCollection<ContextualTabGroupData>();
        }

        public ObservableCollection<TabData> TabDataCollection { get; set; }
        public ObservableCollection<ContextualTabGroupData> ContextualTabGroupDataCollection { get; set; }

        public MenuButtonData ApplicationMenuData { get; set; }
    }
}
