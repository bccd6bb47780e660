/*
 * Prism event that carries record-number range arguments for tag values.
 */
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Ribbon.Events
{
    public class TagValuesBetweenRecordNumbersEvent : CompositePresentationEvent<TagValuesBetweenRecordsByRecordNumberEventArgs>
    {
    }
}
