/*
 * Prism aggregator event that carries DatasetDeletedEventArgs to its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Ribbon.Events
{
    public class DatasetDeletedEvent : CompositePresentationEvent<DatasetDeletedEventArgs>
    {
    }
}
