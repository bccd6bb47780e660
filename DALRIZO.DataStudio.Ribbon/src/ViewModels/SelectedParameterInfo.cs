/*
 * Identifies a selection by three strings: its dataset, sensor and parameter.
 */
namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class SelectedParameterInfo
    {
        public string Dataset { get; set; }
        public string Sensor { get; set; }
        public string Parameter { get; set; }
    }
}
