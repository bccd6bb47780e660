/*
 * Base view model for a menu entry, exposing its name, enabled and check state, click command and
 * child items for binding. The constructor leaves each entry enabled, with an empty child list and
 * a command whose action does nothing. Subclasses replace these values through the protected
 * setters.
 */
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using System.Collections.Generic;

namespace DALRIZO.DataStudio.ViewModels
{
    public abstract class MenuItemViewModel : NotificationObject
    {
        protected MenuItemViewModel()
        {
            ClickCommand = new DelegateCommand(() => { });
            IsEnabled = true;
            MenuItems = new List<MenuItemViewModel>();
        }

        public string Name { get; protected set; }

        public bool IsEnabled { get; protected set; }

        public ICommand ClickCommand { get; protected set; }

        public bool IsCheckable { get; protected set; }

        public virtual bool IsChecked { get; set; }

        public IList<MenuItemViewModel> MenuItems { get; private set; }
    }
}
