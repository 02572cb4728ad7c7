namespace PrideRen.EventModel
{
	using System;
	using System.Threading;

	/// <summary>
	/// The EventSubscription object used when using ThreadOption.BackgroundThread for delivery.
	/// </summary>
	/// <typeparam name="TPayload">Type of the event message.</typeparam>
	public class BackgroundEventSubscription<TPayload> : EventSubscription<TPayload>
    {
        /// <summary>
		/// Initializes a new instance of the <see cref="BackgroundEventSubscription{TPayload}"/> class.
		/// </summary>
		/// <param name="actionRef">The action reference.</param>
		/// <param name="filterRef">The filter reference.</param>
		public BackgroundEventSubscription(IDelegateReference actionRef, IDelegateReference filterRef) : base(actionRef, filterRef)
		{
		}
		
		/// <summary>
		/// Invokes the event action via the <see cref="ThreadPool"/>.
		/// </summary>
		/// <param name="Action">The event to publish.</param>
		/// <param name="argument">The message to pass to the event.</param>
		public override void InvokeAction(Action<TPayload> Action, TPayload argument)
		{
            // Only the action is queued; the filter has already run on the publisher's thread.
            // Publish does not wait, and exceptions from the action are raised on the pool thread,
            // not in Publish.
            ThreadPool.QueueUserWorkItem((o) =>
            {
                // The payload is captured by reference, so a mutable payload changed by the
                // publisher after publishing may be seen changed here.
                Action(argument);
            });
        }
    }

	/// <summary>
	/// The EventSubscription object used when using ThreadOption.BackgroundThread for delivery.
	/// </summary>
	public class BackgroundEventSubscription : EventSubscription
    {
        /// <summary>
		/// Initializes a new instance of the <see cref="BackgroundEventSubscription"/> class.
		/// </summary>
		/// <param name="actionRef">The action reference.</param>
		/// <param name="filterRef">The filter reference.</param>
		public BackgroundEventSubscription(IDelegateReference actionRef, IDelegateReference filterRef) : base(actionRef, filterRef)
		{
		}

		/// <summary>
		/// Invokes the event action via the <see cref="ThreadPool"/>.
		/// </summary>
		/// <param name="Action">The event to publish.</param>
		public override void InvokeAction(Action Action)
		{
            // Queued like the generic version; the filter has already run on the publisher's
            // thread.
            ThreadPool.QueueUserWorkItem((o) =>
            {
                Action();
            });
        }
    }
}
