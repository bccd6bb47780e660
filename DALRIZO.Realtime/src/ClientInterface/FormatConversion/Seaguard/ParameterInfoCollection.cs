/*
 * Keyed collection of ParameterInfo items looked up by their Index string; adding a second item
 * with the same Index throws ArgumentException.
 */
using System.Collections.ObjectModel;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    [System.Serializable]
    public class ParameterInfoCollection : KeyedCollection<string, ParameterInfo>
    {
        protected override string GetKeyForItem(ParameterInfo item)
        {
            return item.Index;
        }
    }
}
