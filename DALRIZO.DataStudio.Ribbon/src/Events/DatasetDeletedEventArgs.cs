/*
 * A plain holder for one settable DatasetViewModel reference; it does not derive from EventArgs.
 */
using DALRIZO.DataStudio.Ribbon.ViewModels;

namespace DALRIZO.DataStudio.Ribbon.Events
{
    public class DatasetDeletedEventArgs
    {
        public DatasetViewModel DatasetViewModel { get; set; }
    }
}
