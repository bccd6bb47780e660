using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// A status and where it comes from (a record, or a sensor's description), for the grid's
    /// cell colour and tooltip.
    /// </summary>
    public class StatusViewModel
    {
        public IStatusElement Status { get; set; }

        public string Source { get; set; }
    }
}
