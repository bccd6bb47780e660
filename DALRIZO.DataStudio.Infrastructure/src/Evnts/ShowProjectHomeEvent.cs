/*
 * Prism event with an untyped object payload for its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Infrastructure.Evnts
{
    public class ShowProjectHomeEvent : CompositePresentationEvent<object> {}
}
