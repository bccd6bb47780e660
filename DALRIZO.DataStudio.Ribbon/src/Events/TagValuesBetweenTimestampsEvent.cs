/*
 * A Prism publish/subscribe event with no members of its own; its payload is a
 * TagValuesBetweenRecordsByTimestampEventArgs.
 */
using DALRIZO.DataStudio.Ribbon.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Ribbon.Events
{
    public class TagValuesBetweenTimestampsEvent : CompositePresentationEvent<TagValuesBetweenRecordsByTimestampEventArgs>
    {
    }
}
