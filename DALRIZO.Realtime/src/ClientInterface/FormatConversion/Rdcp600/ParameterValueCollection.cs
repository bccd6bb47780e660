/*
 * Collection of parameter values keyed by each item's ushort Id, so adding two items with the same
 * Id throws.
 */
using System;
using System.Collections.ObjectModel;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    [Serializable]
    [CLSCompliant(false)]
    public class ParameterValueCollection : KeyedCollection<ushort, ParameterValue>
    {
        protected override ushort GetKeyForItem(ParameterValue item)
        {
            return item.Id;
        }
    }
}
