/*
 * Prism event that publishes a plain string message to its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Infrastructure.Evnts
{
    public class StatusMessageEvent : CompositePresentationEvent<string> {}
}
