/*
 * Wraps a parameter series as a tree list item that always starts unchecked.
 */
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Utilities.Classes;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public sealed class CheckableParameterSeriesViewModel : TreeListItem<ParameterSeries>
    {
        public CheckableParameterSeriesViewModel(ParameterSeries parameter)
            : base(parameter)
        {
            // Set explicitly so every new item starts unchecked whatever the base class does.
            IsChecked = false;
        }
    }
}
