namespace PrideRen.EventModel
{
	using System;

	/// <summary>
	/// Represents a connection between an <see cref="EventBase"/> instance and a handler as a direct result of a <see cref="CompositeEvent{TPayload}.Subscribe(Action{TPayload})"/> invocation.
	/// Used to support the <see cref="IDisposable"/> pattern to allow easier unsubscription from the pub/sub system.
	/// </summary>
	public class SubscriptionToken : IDisposable, IEquatable<SubscriptionToken>
    {
		/// <summary>
		/// Identifies the token
		/// </summary>
		private readonly Guid token_;

		/// <summary>
		/// The unsubscribe action
		/// </summary>
		private Action<SubscriptionToken> unsubscribeAction_;

		/// <summary>
		/// Initialize the <see cref="SubscriptionToken"/> for the subscription with a newly generated Guid.
		/// </summary>
		/// <param name="unsubscribeAction">Action to run when unsubscribing</param>
		public SubscriptionToken(Action<SubscriptionToken> unsubscribeAction)
		{
			this.unsubscribeAction_ = unsubscribeAction;
			// Identity rests only on this Guid, so two tokens are equal only when they share it.
			this.token_ = Guid.NewGuid();
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(SubscriptionToken other)
		{
			if (other == null)
			{
				return false;
			}
			
			return object.Equals(this.token_, other.token_);
		}

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>; otherwise, <see langword="false"/>.
        /// </returns>
		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}

			return this.Equals(obj as SubscriptionToken);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// Hashes the same Guid that Equals compares, so equal tokens hash alike.
			return this.token_.GetHashCode();
		}

		/// <summary>
		/// Cancels the subscription, allowing proper unsubscription with the <see cref="IDisposable"/> pattern.
		/// </summary>
		public virtual void Dispose()
		{
			// Dispose unsubscribes at most once, and any later call does nothing.
			if (this.unsubscribeAction_ != null)
			{
				this.unsubscribeAction_(this);
				// Cleared after the call, so if unsubscribing throws, the field stays set and a
				// later Dispose tries again.
				this.unsubscribeAction_ = null;
			}

			GC.SuppressFinalize(this);
		}
    }
}
