// Stand-in for the Prism MVVM library (not served here): an in-process event aggregator.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public abstract class EventBase
    {
    }

    /// <summary>
    /// An event without payload; subscribers run on the publisher's thread, in subscription order.
    /// </summary>
    public class PubSubEvent : EventBase
    {
        private readonly List<Action> subscribers = new List<Action>();

        public void Subscribe(Action action)
        {
            lock (subscribers)
            {
                subscribers.Add(action);
            }
        }

        public void Unsubscribe(Action action)
        {
            lock (subscribers)
            {
                subscribers.Remove(action);
            }
        }

        public void Publish()
        {
            Action[] current;
            lock (subscribers)
            {
                // A copy, so a subscriber may unsubscribe or subscribe while being called.
                current = subscribers.ToArray();
            }

            foreach (var action in current)
            {
                action();
            }
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Holds one event instance per event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    events.Add(typeof(TEventType), existing);
                }

                return (TEventType)existing;
            }
        }
    }
}
