/*
 * Prism event that carries a single string payload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Infrastructure.Evnts
{
    public class NewTimeplotEvent : CompositePresentationEvent<string> {}
}
