namespace PrideRen.EventModel
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// This class keeps tracks of events and its subscribers/listeners. All communication goes
	/// trough this class, when an event gets created or a listener subscribes.
	/// </summary>
	public class EventAggregator : IEventAggregator
    {
		/// <summary>
		/// This dictionary keeps track of all the types of the events and the actual instance being shared between publisher and subscribers.
		/// </summary>
		private readonly Dictionary<Type, EventBase> events_ = new Dictionary<Type, EventBase>();

	    /// <summary>
		/// Locates or creates events for the specified <typeparamref name="TEventType"/>.
		/// </summary>
		/// <typeparam name="TEventType">The type of event to get.</typeparam>
		/// <returns>A singleton instance of an event object of type <typeparamref name="TEventType"/>.</returns>
		public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
		{
			// Locked so that concurrent first requests for the same type create only one instance.
			lock (events_)
			{
				Type eventType = typeof(TEventType);
                EventBase existingEvent = null;
                // Keyed by the exact event type, so a subclass of an event type gets its own
                // separate instance.
                if(!events_.TryGetValue(eventType, out existingEvent))
				{
					TEventType newEvent = new TEventType();
					events_[eventType] = newEvent;
					return newEvent;
				}
			
				// The cast cannot fail, because a type's entry is only ever stored from new
				// TEventType().
				return (TEventType)existingEvent;
			}
		}
	}
}
