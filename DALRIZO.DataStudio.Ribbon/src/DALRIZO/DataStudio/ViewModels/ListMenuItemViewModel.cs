/*
 * Builds a menu entry that cannot be checked, has the given name, and holds the given child items,
 * in order, as its submenu.
 */
namespace DALRIZO.DataStudio.ViewModels
{
    public class ListMenuItemViewModel : MenuItemViewModel
    {
        public ListMenuItemViewModel(string name, params MenuItemViewModel[] items)
        {
            IsCheckable = false;
            Name = name;
            foreach (var item in items)
            {
                MenuItems.Add(item);
            }
        }
    }
}
