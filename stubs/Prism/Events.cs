// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events), which is not served: only the members the code calls.
// Handlers run on the publisher's thread; as in Prism 4, a UIThread subscription's handler runs on the UI
// thread (see UiThread), whatever thread subscribed or publishes.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }

    public abstract class EventBase
    {
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> m_Subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            Action<TPayload> handler = action;
            if (threadOption == ThreadOption.UIThread)
                handler = payload => UiThread.Run(() => action(payload));
            // Handlers are kept by strong references and cannot be removed, and no token is
            // returned, whereas Prism 4 by default keeps only weak references to subscribers and
            // returns a SubscriptionToken.
            lock (m_Subscribers)
                m_Subscribers.Add(handler);
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] subscribers;
            lock (m_Subscribers)
                subscribers = m_Subscribers.ToArray();
            foreach (Action<TPayload> subscriber in subscribers)
                subscriber(payload);
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> m_Events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (m_Events)
            {
                EventBase existing;
                if (!m_Events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    m_Events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }
}
