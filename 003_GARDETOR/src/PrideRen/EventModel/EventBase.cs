namespace PrideRen.EventModel
{
    using System.Collections.Generic;

    /// <summary>
    /// The base of every event: keeps the subscriptions, hands out their tokens and delivers a
    /// publish to each live subscription.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<IEventSubscription> _subscriptions = new List<IEventSubscription>();

        /// <summary>
        /// The subscriptions; lock it while reading or changing it.
        /// </summary>
        protected ICollection<IEventSubscription> Subscriptions
        {
            get { return _subscriptions; }
        }

        protected virtual SubscriptionToken InternalSubscribe(IEventSubscription eventSubscription)
        {
            eventSubscription.SubscriptionToken = new SubscriptionToken(Unsubscribe);
            lock (Subscriptions)
            {
                Subscriptions.Add(eventSubscription);
            }
            return eventSubscription.SubscriptionToken;
        }

        /// <summary>
        /// Drops the subscriptions that can no longer deliver, then runs the others outside the
        /// lock, so that a subscriber may subscribe or unsubscribe while it runs.
        /// </summary>
        protected virtual void InternalPublish(params object[] arguments)
        {
            var strategies = new List<IExecutionStrategy>();
            lock (Subscriptions)
            {
                _subscriptions.RemoveAll(s =>
                {
                    IExecutionStrategy strategy = s.GetExecutionStrategy();
                    if (strategy != null)
                    {
                        strategies.Add(strategy);
                    }
                    return strategy == null;
                });
            }

            foreach (IExecutionStrategy strategy in strategies)
            {
                if (arguments.Length > 0)
                {
                    strategy.Execute(arguments[0]);
                }
                else
                {
                    strategy.Execute();
                }
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (Subscriptions)
            {
                _subscriptions.RemoveAll(s => token.Equals(s.SubscriptionToken));
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (Subscriptions)
            {
                return _subscriptions.Exists(s => token.Equals(s.SubscriptionToken));
            }
        }
    }
}
