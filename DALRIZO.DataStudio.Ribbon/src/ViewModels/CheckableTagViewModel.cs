/*
 * Wraps a TagDefinition as a checkable list item whose Name and ToString both read the tag's
 * current TagName.
 */
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Controls;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
  public class CheckableTagViewModel : TreeListItem<TagDefinition>, IComboCheckboxItem
  {
    public CheckableTagViewModel(TagDefinition tag) : base(tag)
    {
    }

    public string Name { get { return Item.TagName; } }
    public override string ToString()
    {
      return Name;
    }
  }
}
