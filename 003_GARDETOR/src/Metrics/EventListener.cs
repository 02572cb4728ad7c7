/*
 * Provides a listener base type and its generic form, which holds one typed handler and adds it to
 * or removes it from an EventSubscriptionsPool given through SetPool. SetPool must run before
 * Subscribe or Unsubscribe, since both use _pool.
 */
using System;

namespace Metrics
{
    public abstract class EventListener
    {
        protected EventSubscriptionsPool _pool;

        public abstract void Subscribe();
        public abstract void Unsubscribe();

        public void SetPool(EventSubscriptionsPool subscriptionsPool)
        {
            _pool = subscriptionsPool;
        }
    }

    public class GenericEventListener<T> : EventListener where T : MetricEvent
    {
        private readonly Action<T> _handler;

        public GenericEventListener(Action<T> handler)
        {
            _handler = handler;
        }

        public override void Subscribe()
        {
            _pool.Subscribe(_handler);
        }

        public override void Unsubscribe()
        {
            _pool.Unsubscribe(_handler);
        }
    }
}
