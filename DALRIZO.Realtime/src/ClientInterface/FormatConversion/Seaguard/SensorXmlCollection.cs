using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Schema;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    /// <summary>
    /// A collection of SensorXml objects.
    /// </summary>
    [Serializable()]
    public class SensorXmlCollection : KeyedCollection<int, SensorXml>
    {
        /// <summary>
        /// Extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>The key for the specified element.</returns>
        protected override int GetKeyForItem(SensorXml item)
        {
            // Id is the key, so adding two sensors with the same Id throws ArgumentException, and
            // a null item throws NullReferenceException.
            return item.Id;
        }
    }
}
