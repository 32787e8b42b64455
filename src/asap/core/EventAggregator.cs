using System;
using System.Collections.Generic;

namespace asap.core
{
    public interface IEventAggregator
    {
        IObservable<T> GetEvent<T>(string eventId = null);
        void Publish<T>(T evt, string eventId = null);
    }

    /// <summary>
    /// An event bus: Publish hands the event at once to every observer subscribed to its type
    /// through GetEvent, in the order they subscribed. An event id keeps a channel of its own: an
    /// event published with an id reaches only the observers that asked for that id (and one
    /// published without, only those that asked without).
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<(Type, string), object> subjects = new Dictionary<(Type, string), object>();

        public IObservable<T> GetEvent<T>(string eventId = null)
        {
            return GetSubject<T>(eventId);
        }

        public void Publish<T>(T evt, string eventId = null)
        {
            if (subjects.TryGetValue((typeof(T), eventId), out var s))
                ((EventSubject<T>)s).OnNext(evt);
        }

        private EventSubject<T> GetSubject<T>(string eventId)
        {
            var key = (typeof(T), eventId);
            if (!subjects.TryGetValue(key, out var s))
            {
                s = new EventSubject<T>();
                subjects.Add(key, s);
            }
            return (EventSubject<T>)s;
        }

        private sealed class EventSubject<T> : IObservable<T>
        {
            private readonly List<IObserver<T>> observers = new List<IObserver<T>>();

            public IDisposable Subscribe(IObserver<T> observer)
            {
                observers.Add(observer);
                return new Subscription(this, observer);
            }

            public void OnNext(T value)
            {
                // A copy, so observers may subscribe or unsubscribe while the event is handed out.
                foreach (var o in observers.ToArray())
                    o.OnNext(value);
            }

            private sealed class Subscription : IDisposable
            {
                private EventSubject<T> subject;
                private readonly IObserver<T> observer;

                public Subscription(EventSubject<T> subject, IObserver<T> observer)
                {
                    this.subject = subject;
                    this.observer = observer;
                }

                public void Dispose()
                {
                    subject?.observers.Remove(observer);
                    subject = null;
                }
            }
        }
    }
}
