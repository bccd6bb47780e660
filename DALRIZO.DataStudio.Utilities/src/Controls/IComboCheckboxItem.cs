/*
 * A contract for an item that exposes a settable nullable check state and a read-only name.
 */
namespace DALRIZO.DataStudio.Utilities.Controls
{
    public interface IComboCheckboxItem
    {
        bool? IsChecked { get; set; }

        string Name { get; }
    }
}
