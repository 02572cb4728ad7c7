namespace PrideRen.EventModel
{
	using System;

	/// <summary>
	/// An <see cref="IEventSubscription"/> to be used with a <see cref="CompositeEvent{TPayload}"/>.
	/// </summary>
	/// <typeparam name="TPayload">Type of the event message.</typeparam>
	public class EventSubscription<TPayload> : IEventSubscription
	{
		/// <summary>
		/// Holds the <see cref="IDelegateReference"/> to the <see cref="Action{TPayload}"/>.
		/// </summary>
		private readonly IDelegateReference actionReference_;

		/// <summary>
		/// Holds the <see cref="IDelegateReference"/> to the <see cref="Predicate{TPayload}"/>.
		/// </summary>
		private readonly IDelegateReference filterReference_;

        /// <summary>
		/// Initializes a new instance of the <see cref="EventSubscription{TPayload}"/> class.
		/// </summary>
		/// <param name="actionRef">Reference to the action to be executed.</param>
		/// <param name="filterRef">Reference to the filter to be used to check if the action should be executed.</param>
        public EventSubscription(IDelegateReference actionRef, IDelegateReference filterRef)
		{
			// Reading Target below also rebuilds a weakly held delegate inside DelegateReference.
			if (actionRef == null)
			{
				throw new ArgumentNullException("actionRef");
			}

            // Rejects both a wrong delegate type and a weak reference whose target has already
            // been collected.
            if (!((actionRef.Target as Action<TPayload>) is Action<TPayload>))
			{
				throw new ArgumentException(typeof(Action<TPayload>).FullName + " is a wrong type for actionRef", "actionRef");
			}

            if (filterRef == null)
			{
				throw new ArgumentNullException("filterReference");
			}

            // The generic subscription requires a filter; CompositeEvent<TPayload> supplies the
            // all-pass one when none is given.
            if (!((filterRef.Target as Predicate<TPayload>) is Predicate<TPayload>))
			{
				throw new ArgumentException(typeof(Predicate<TPayload>).FullName + " is a wrong type for filterRef", "filterRef");
			}
			
            this.actionReference_ = actionRef;
			this.filterReference_ = filterRef;
		}

		/// <summary>
		/// Gets a <see cref="SubscriptionToken"/> that identifies this subscription.
		/// </summary>
		public SubscriptionToken SubscriptionToken { get; set; }

		/// <summary>
		/// Gets the action associated wiht this subscription.
		/// </summary>
		public Action<TPayload> Action
		{
			// Becomes null once a weakly held target is collected.
			get { return (Action<TPayload>)this.actionReference_.Target; }
		}

		/// <summary>
		/// Gets the filter associated with this subscription used to check if the action should be executed.
		/// </summary>
		public Predicate<TPayload> Filter
		{
			get { return (Predicate<TPayload>)this.filterReference_.Target; }
		}

        /// <summary>
		/// Returns an <see cref="ExecutionStrategy"/> that represents this subscription.
		/// </summary>
		/// <returns>An <see cref="ExecutionStrategy"/>.</returns>
		public virtual IExecutionStrategy GetExecutionStrategy()
		{
			// null signals that the subscription can no longer deliver because its action or its
			// filter target is gone.
			var action = this.Action;
			var filter = this.Filter;
			if (action == null || filter == null)
			{
				return null;
			}

			// A new strategy object is created on every call, so concurrent publishes do not
			// share it and the delegates are held only while it is in use.
			var strategy = new ExecutionStrategy<TPayload>();
			// Bound to the virtual method, so subclass overrides for thread-pool or main-thread
			// delivery are the ones the strategy calls.
			strategy.InvokeAction = this.InvokeAction;
			strategy.Action = action;
			strategy.Filter = filter;

			return strategy;
		}

		/// <summary>
		/// Executes the <see cref="Action"/>.
		/// </summary>
		/// <param name="action">The action defined for this subscription instance.</param>
		/// <param name="argument">The message to be sent to the action.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if the <paramref name="action"/> is <see langword="null"/>.
		/// </exception>
		public virtual void InvokeAction(Action<TPayload> action, TPayload argument)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			action(argument);
		}
	}

	/// <summary>
	/// An <see cref="IEventSubscription"/> to be used with <see cref="CompositeEvent"/>. 
	/// </summary>
	public class EventSubscription : IEventSubscription
	{
		/// <summary>
		/// Holds the <see cref="IDelegateReference"/> to the <see cref="Action"/>.
		/// </summary>
		private readonly IDelegateReference actionReference_;

		/// <summary>
		/// Holds the <see cref="IDelegateReference"/> to the <see cref="Func{Boolean}"/>.
		/// </summary>
		private readonly IDelegateReference filterReference_;

		/// <summary>
		/// Initializes a new instance of the <see cref="EventSubscription"/> class.
		/// </summary>
		/// <param name="actionRef">Reference to the action to be executed.</param>
		/// <param name="filterRef">Reference to the filter to be used to check if the action should be executed.</param>
		public EventSubscription(IDelegateReference actionRef, IDelegateReference filterRef)
		{
			if (actionRef == null)
			{
				throw new ArgumentNullException("actionRef");
			}

            // Rejects a wrong delegate type or an already-collected weak target, as the generic
            // version does.
            if (!((actionRef.Target as Action) is Action))
			{
				throw new ArgumentException(typeof(Action).FullName + " is a wrong type for actionRef", "actionRef");
			}

            // Unlike the generic version, a null filterRef is accepted here.
            if (filterRef != null && !((filterRef.Target as Func<bool>) is Func<bool>))
			{
				throw new ArgumentException(typeof(Func<bool>).FullName + " is a wrong type for filterRef", "filterRef");
			}
			
			this.actionReference_ = actionRef;
			this.filterReference_ = filterRef;
		}

		/// <summary>
		/// Gets a <see cref="SubscriptionToken"/> that identifies this subscription.
		/// </summary>
		public SubscriptionToken SubscriptionToken { get; set; }

		/// <summary>
		/// Gets the action associated wiht this subscription.
		/// </summary>
		public Action Action
		{
			get { return (Action)this.actionReference_.Target; }
		}

		/// <summary>
		/// Gets the filter associated with this subscription used to check if the action should be executed.
		/// </summary>
		public Func<bool> Filter
		{
			// With no filterRef this is null, and GetExecutionStrategy then uses a filter that
			// always passes.
			get { return (this.filterReference_ != null) ? (Func<bool>)this.filterReference_.Target : null; }
		}

        /// <summary>
        /// Returns an <see cref="ExecutionStrategy"/> that represents this subscription.
        /// </summary>
        /// <returns>An <see cref="ExecutionStrategy"/>.</returns>
		public virtual IExecutionStrategy GetExecutionStrategy()
		{
			// Returns null when the action, or a filter that was given, is missing or collected.
			var action = this.Action;
			var filter = this.Filter;
			if (action == null || (this.filterReference_ != null && filter == null))
			{
				return null;
			}

			// Creates a new strategy per call, as in the generic version.
			var strategy = new ExecutionStrategy();
			strategy.InvokeAction = this.InvokeAction;
			strategy.Action = action;
			strategy.Filter = filter ?? (() => true);

			return strategy;
		}

		/// <summary>
		/// Executes the <see cref="Action"/>.
		/// </summary>
		/// <param name="action">The action defined for this subscription instance.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if the <paramref name="action"/> is <see langword="null"/>.
		/// </exception>
		public virtual void InvokeAction(Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			action();
		}
    }
    
	/// <summary>
	/// An implementation of the Execution Strategy Pattern for an event subscription.
	/// </summary>
	internal class ExecutionStrategy : IExecutionStrategy
    {
		/// <summary>
		/// Gets or sets the <see cref="Action"/> to be executed for this Execution Strategy.
		/// </summary>
		public Action Action { get; set; }

		/// <summary>
		/// Gets or sets a filter to be applied before executing the <see cref="Action"/> defined for this Execution Strategy.
		/// </summary>
		public Func<bool> Filter { get; set; }

		/// <summary>
		/// Gets or sets the action to be executed. Its parameter is an action associated with this <see cref="ExecutionStrategy"/>.
		/// </summary>
		public Action<Action> InvokeAction { get; set; }

		/// <summary>
		/// Calls the <see cref="Action"/> associated with this <see cref="ExecutionStrategy"/>.
		/// This call will take place on the publisher's thread because it takes a single argument.
		/// </summary>
		/// <param name="arg">An safe to ignore parameter.</param>
		/// <remarks>This method is meant to be invoked at the publisher's thread, since it does nothing with the parameter provided.</remarks>
		public void Execute(object arg)
		{
			// The filter runs on the calling thread. InvokeAction is the subscription's method, so
			// any move to another thread happens only after the filter passes.
			if (this.Filter())
			{
				this.InvokeAction(this.Action);
			}
        }
        
		/// <summary>
		/// Executes the Action on the publisher's thread.
		/// </summary>
		public void Execute()
		{
			// Same order: filter first, then the subscription's InvokeAction.
			if (this.Filter())
			{
				this.InvokeAction(this.Action);
			}
		}
	}
    
	/// <summary>
	/// An implementation of the Execution Strategy Pattern for an event subscription.
	/// </summary>
	/// <typeparam name="TPayload">Type of the event message.</typeparam>
	/// <remarks>This type is used by objects participating in an event subscription.</remarks>
	internal class ExecutionStrategy<TPayload> : IExecutionStrategy
    {
		/// <summary>
		/// Gets or sets the <see cref="Action"/> to be executed for this Execution Strategy.
		/// </summary>
		public Action<TPayload> Action { get; set; }

		/// <summary>
		/// Gets or sets a filter to be applied before executing the <see cref="Action"/> defined for this Execution Strategy.
		/// </summary>
		public Predicate<TPayload> Filter { get; set; }

		/// <summary>
		/// Gets or sets the action to be executed. Its parameter is the <see cref="Action"/> associated with this <see cref="ExecutionStrategy"/>.
		/// </summary>
		public Action<Action<TPayload>, TPayload> InvokeAction { get; set; }

		/// <summary>
		/// Executes the <see cref="Action"/> associated with this <see cref="ExecutionStrategy"/>. 
		/// This method is meant to be invoked on the publisher's thread.
		/// </summary>
		/// <param name="arg">An argument to be passed to the action.</param>
		/// <remarks>This method is meant to be invoked at the publisher's thread.</remarks>
		public void Execute(object arg)
		{
			// arg must be a TPayload, or null when TPayload is a reference type. Anything else
			// throws InvalidCastException.
			TPayload argument = (TPayload)arg;

			// The filter runs on the calling thread, before any thread switch done by
			// InvokeAction.
			if (this.Filter(argument))
			{
				this.InvokeAction(this.Action, argument);
			}
        }
        
		/// <summary>
		/// Executes the <see cref="Action"/> associated with this <see cref="ExecutionStrategy"/>,
		/// passing the default value of TPayload as its argument.
		/// </summary>
		public void Execute()
		{
			// The default payload is, for example, 0 for int or null for a class. The filter and
			// the action both receive that value.
			var argument = default(TPayload);
			if (this.Filter(argument))
			{
				this.InvokeAction(this.Action, argument);
			}
		}
	}
}
