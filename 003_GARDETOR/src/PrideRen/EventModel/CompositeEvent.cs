namespace PrideRen.EventModel
{
	using System;
	using System.Linq;

	/// <summary>
	/// A typed composite event used for collaboration between loosely-coupled components.
	/// </summary>
	/// <typeparam name="TPayload">The event payload type, or the type of data required as arguments for event consumers. Subscribers should define a callback method taking an instance of TPayload as its argument.</typeparam>
	public class CompositeEvent<TPayload> : EventBase
    {
        /// <summary>
        /// A default "All-Pass" filter.
        /// </summary>
        private static readonly Predicate<TPayload> DefaultPredicate = (payload) => true;

        /// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action<TPayload> action)
		{
			// The shorter overloads default to the publisher's thread, a weakly held subscriber
			// and the all-pass filter.
			return Subscribe(action, ThreadOption.PublisherThread);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
		{
			return Subscribe(action, threadOption, false);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="filter">Filter predicate.</param>
		/// <returns>Subscription token</returns>
		public SubscriptionToken Subscribe(Action<TPayload> action, Predicate<TPayload> filter)
		{
			return Subscribe(action, ThreadOption.PublisherThread, false, filter);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <param name="filter">Filter predicate.</param>
		/// <returns>Subscription token</returns>
		public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, Predicate<TPayload> filter)
		{
			return Subscribe(action, threadOption, false, filter);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="keepSubscriberReferenceAlive">When <see langword="true"/>, the event will keep a reference to the action's target, preventing it from being garbage collected. For anonymous methods, the reference will always be kept alive.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
		{
			return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <param name="keepSubscriberReferenceAlive">When <see langword="true"/>, the event will keep a reference to the action's target, preventing it from being garbage collected. For anonymous methods, the reference will always be kept alive.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
		{
			return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <param name="keepSubscriberReferenceAlive">When <see langword="true"/>, the event will keep a reference to the action's target, preventing it from being garbage collected. For anonymous methods, the reference will always be kept alive.</param>
		/// <param name="filter">Filter predicate.</param>
		/// <returns>Subscription token</returns>
		public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
		{
			// A null filter becomes DefaultPredicate; a static field holds that delegate, so its
			// target is never collected even when held weakly.
			Predicate<TPayload> actionFilter = (filter != null) ? filter : DefaultPredicate;
			// With keepSubscriberReferenceAlive false, only the delegate's Target is held weakly.
			// A lambda whose closure object is referenced nowhere else can be collected and then
			// stops receiving events.
			IDelegateReference actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
			// The filter is held with the same strength as the action, and once either one's
			// target is collected the subscription no longer delivers.
			IDelegateReference filterReference = new DelegateReference(actionFilter, keepSubscriberReferenceAlive);
			// threadOption only picks which subscription subclass wraps the references; filtering
			// always happens before the thread switch.
			EventSubscription<TPayload> subscription = GetSubscription(actionReference, filterReference, threadOption);
			return base.InternalSubscribe(subscription);
		}

		/// <summary>
		/// Publishes the event payload, notifying all subscribers added through <see cref="M:Subscribe"/>.
		/// </summary>
		/// <param name="payload">The payload to deliver.</param>
		public virtual void Publish(TPayload payload)
		{
			InternalPublish(payload);
		}

		/// <summary>
		/// Removes the specified subscriber from the collection.
		/// </summary>
		/// <param name="subscriber">The subscriber to remove.</param>
		/// <returns>The <see cref="SubscriptionToken"/> of the removed subscription; otherwise, <see langword="null"/>.</returns>
		public virtual SubscriptionToken Unsubscribe(Action<TPayload> subscriber)
		{
			EventSubscription<TPayload> subscription;

            // Lookup and removal happen under one lock, so no other thread can change
            // Subscriptions between them.
            lock(Subscriptions)
            {
                // Delegate equality compares target and method, so an action rebuilt from a weak
                // reference still matches the delegate first passed in. Only the first match is
                // removed, so a duplicate subscription needs another call.
                subscription = Subscriptions.Cast<EventSubscription<TPayload>>().FirstOrDefault(evt => evt.Action == subscriber);
                if (subscription != null)
			    {
				    Subscriptions.Remove(subscription);
			    }
            }

            // null means nothing matched, including a subscriber whose weak target was already
            // collected.
            return (subscription != null) ? subscription.SubscriptionToken : null;
		}

		/// <summary>
		/// Checks if subscriber is in the collection.
		/// </summary>
		/// <param name="subscriber">The subscriber to check.</param>
		/// <returns><see langword="true"/> if the collection contains the specified subscriber; otherwise, <see langword="false"/>.</returns>
		public virtual bool Contains(Action<TPayload> subscriber)
		{
            IEventSubscription subscription = null;
            lock(Subscriptions)
            {
                // Uses the same match rule as Unsubscribe but leaves the collection unchanged.
                subscription = Subscriptions.Cast<EventSubscription<TPayload>>().FirstOrDefault(evt => evt.Action == subscriber);
            }

            return subscription != null;
        }

        private EventSubscription<TPayload> GetSubscription(IDelegateReference actionRef, IDelegateReference filterRef, ThreadOption threadOption)
		{
            EventSubscription<TPayload> evt;
            // UIThread posts to the main thread and BackgroundThread to the thread pool. Any value
            // not listed falls back to running on the publisher's thread.
            switch (threadOption)
            {
                case ThreadOption.PublisherThread:
                    evt = new EventSubscription<TPayload>(actionRef, filterRef);
                    break;
                case ThreadOption.UIThread:
                    evt = new MainThreadEventSubscription<TPayload>(actionRef, filterRef);
                    break;
                case ThreadOption.BackgroundThread:
                    evt = new BackgroundEventSubscription<TPayload>(actionRef, filterRef);
                    break;
                default:
                    evt = new EventSubscription<TPayload>(actionRef, filterRef);
                    break;
            }

            return evt;
		}
    }

	/// <summary>
	/// A composite event used for collaboration between loosely-coupled components.
	/// </summary>
	public class CompositeEvent : EventBase
	{
        /// <summary>
        /// A default "All-Pass" filter.
        /// </summary>
        private static readonly Func<bool> DefaultFilter = () => true;

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action action)
		{
			// The parameterless event keeps the same defaults: publisher's thread, weak reference,
			// all-pass filter.
			return Subscribe(action, ThreadOption.PublisherThread);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action action, ThreadOption threadOption)
		{
			return Subscribe(action, threadOption, false);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="filter">Filter predicate.</param>
		/// <returns>Subscription token</returns>
        public SubscriptionToken Subscribe(Action action, Func<bool> filter)
		{
			return Subscribe(action, ThreadOption.PublisherThread, false, filter);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <param name="filter">Filter predicate.</param>
		/// <returns>Subscription token</returns>
        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption, Func<bool> filter)
		{
			return Subscribe(action, threadOption, false, filter);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="keepSubscriberReferenceAlive">When <see langword="true"/>, the event will keep a reference to the action's target, preventing it from being garbage collected. For anonymous methods, the reference will always be kept alive.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive)
		{
			return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <param name="keepSubscriberReferenceAlive">When <see langword="true"/>, the event will keep a reference to the action's target, preventing it from being garbage collected. For anonymous methods, the reference will always be kept alive.</param>
		/// <returns>Subscription token.</returns>
		public SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
		{
			return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
		}

		/// <summary>
		/// Subscribes the specified action to the event.
		/// </summary>
		/// <param name="action">Callback action.</param>
		/// <param name="threadOption">The dispatcher to use when running the action.</param>
		/// <param name="keepSubscriberReferenceAlive">When <see langword="true"/>, the event will keep a reference to the action's target, preventing it from being garbage collected. For anonymous methods, the reference will always be kept alive.</param>
		/// <param name="filter">Filter predicate.</param>
		/// <returns>Subscription token</returns>
        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Func<bool> filter)
		{
			// A filter is always supplied here.
			Func<bool> actionFilter = (filter != null) ? filter : DefaultFilter;
			IDelegateReference actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
			// Held with the same strength as the action, so a collected filter target also ends
			// delivery.
			IDelegateReference filterReference = new DelegateReference(actionFilter, keepSubscriberReferenceAlive);
			EventSubscription subscription = GetSubscription(actionReference, filterReference, threadOption);
			return base.InternalSubscribe(subscription);
		}

		/// <summary>
		/// Publishes the event, notifying all subscribers added through <see cref="M:Subscribe"/>.
		/// </summary>
		public virtual void Publish()
		{
			InternalPublish();
		}

		/// <summary>
		/// Removes the specified subscriber from the collection.
		/// </summary>
		/// <param name="subscriber">The subscriber to remove.</param>
		/// <returns>The <see cref="SubscriptionToken"/> of the removed subscription; otherwise, <see langword="null"/>.</returns>
		public virtual SubscriptionToken Unsubscribe(Action subscriber)
		{
			EventSubscription subscription;
			// Lookup and removal share one lock, as in the generic event.
			lock(Subscriptions)
			{
				// Only the first matching subscription is removed.
				subscription = Subscriptions.Cast<EventSubscription>().FirstOrDefault(evt => evt.Action == subscriber);
                if (subscription != null)
				{
					Subscriptions.Remove(subscription);
				}
			}

            return (subscription != null) ? subscription.SubscriptionToken : null;
		}

		/// <summary>
		/// Checks if subscriber is in the collection.
		/// </summary>
		/// <param name="subscriber">The subscriber to check.</param>
		/// <returns><see langword="true"/> if the collection contains the specified subscriber; otherwise, <see langword="false"/>.</returns>
		public virtual bool Contains(Action subscriber)
		{
            IEventSubscription subscription = null;
			lock(Subscriptions)
			{
				subscription = Subscriptions.Cast<EventSubscription>().FirstOrDefault(evt => evt.Action == subscriber);
				
			}

            return subscription != null;
        }

        private EventSubscription GetSubscription(IDelegateReference actionRef, IDelegateReference filterRef, ThreadOption threadOption)
		{
            EventSubscription evt;
            // Unlisted ThreadOption values fall back to the publisher's thread.
            switch (threadOption)
            {
                case ThreadOption.PublisherThread:
                    evt = new EventSubscription(actionRef, filterRef);
                    break;
                case ThreadOption.UIThread:
                    evt = new MainThreadEventSubscription(actionRef, filterRef);
                    break;
                case ThreadOption.BackgroundThread:
                    evt = new BackgroundEventSubscription(actionRef, filterRef);
                    break;
                default:
                    evt = new EventSubscription(actionRef, filterRef);
                    break;
            }
            
            return evt;
		}
	}
}
