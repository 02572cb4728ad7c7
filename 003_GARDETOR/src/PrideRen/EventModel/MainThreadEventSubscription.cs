namespace PrideRen.EventModel
{
	using System;
	using PrideRen.Threading;

	/// <summary>
	/// The EventSubscription object used when using ThreadOption.UIThread for delivery.
	/// </summary>
	/// <typeparam name="TPayload">Type of the event message.</typeparam>
	public class MainThreadEventSubscription<TPayload> : EventSubscription<TPayload>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MainThreadEventSubscription{TPayload}"/> class.
		/// </summary>
		/// <param name="actionRef">The action reference.</param>
		/// <param name="filterRef">The filter reference.</param>
		public MainThreadEventSubscription(IDelegateReference actionRef, IDelegateReference filterRef) : base(actionRef, filterRef)
		{
		}

		/// <summary>
		/// Invokes the event action within the Unity main thread.
		/// </summary>
		/// <param name="action">The event to publish.</param>
		/// <param name="argument">The message to pass to the event.</param>
		public override void InvokeAction(Action<TPayload> action, TPayload argument)
		{
            // The action is queued through Dispatcher.Current.PostTask and Publish returns without
            // waiting. The filter has already run on the publisher's thread.
            Dispatcher.Current.PostTask(() =>
            {
                // The payload is captured by reference, so later changes made by the publisher may
                // be visible when this runs.
                action(argument);
            });
		}
	}

	/// <summary>
	/// The EventSubscription object used when using ThreadOption.UIThread for delivery.
	/// </summary>
	public class MainThreadEventSubscription : EventSubscription
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MainThreadEventSubscription"/> class.
		/// </summary>
		/// <param name="actionRef">The action reference.</param>
		/// <param name="filterRef">The filter reference.</param>
		public MainThreadEventSubscription(IDelegateReference actionRef, IDelegateReference filterRef) : base(actionRef, filterRef)
		{
		}

		/// <summary>
		/// Invokes the event action within the Unity main thread.
		/// </summary>
		/// <param name="action">The event to publish.</param>
		public override void InvokeAction(Action action)
		{
            // Queued the same way as the generic version; the filter has already run on the
            // publisher's thread.
            Dispatcher.Current.PostTask(() =>
            {
                action();
            });
        }
    }
}
