namespace PrideRen.EventModel
{
	/// <summary>
	/// A global class that provides access to the shared event mechanism.
	/// </summary>
	public static class GlobalEvents
    {
		/// <summary>
		/// The global event aggregator.
		/// </summary>
		public static EventAggregator global_ = new EventAggregator();

		/// <summary>
		/// Locates or creates events for the specified <typeparamref name="TEventType"/>.
		/// </summary>
		/// <typeparam name="TEventType">The type of event to get.</typeparam>
		/// <returns>A singleton instance of an event object of type <typeparamref name="TEventType"/>.</returns>
		public static TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
		{
			// Every caller shares one process-wide aggregator, so the same TEventType always
			// yields the same event instance.
			return global_.GetEvent<TEventType>();
		}
	}
}
