/*
 * A name and version pair describing one assembly.
 */
namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class AssemblyInfoViewModel
    {
        public string Name { get; set; }

        public string Version { get; set; }
    }
}
