namespace PrideRen.EventModel
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Holds a delgate in either a strong or weak reference, depending on how IEventSubscription classes ask for it to be held.
	/// </summary>
	public class DelegateReference : IDelegateReference
	{
		/// <summary>
		/// The <see cref="Delegate"/> held by a strong reference.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Only set when the reference is kept alive; otherwise <see langword="null"/>.
		/// </para>
		/// </remarks>
		private readonly Delegate delegate_;

		/// <summary>
		/// Holds a weak reference to this <see cref="DelegateReference"/> 's <see cref="Target"/>.
		/// </summary>
		private readonly WeakReference weakReference_;

		/// <summary>
		/// Holds the <see cref="MethodInfo"/> for this <see cref="DelegateReference"/>'s <see cref="Target"/>.
		/// </summary>
		private readonly MethodInfo method_;

		/// <summary>
		/// Holds the <see cref="Type"/> of the delegate that this <see cref="DelegateReference"/> will support.
		/// </summary>
		private readonly Type delegateType_;

		/// <summary>
		/// Holds the delegate created for a static method.
		/// </summary>
		private Delegate _createdDelegate;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateReference"/> class.
        /// </summary>
        /// <param name="delegate">The <see cref="Delegate"/> to reference.</param>
        /// <param name="keepReferenceAlive">If <see langword="true"/>, references the <paramref name="delegate"/> directly.
        /// If false creates a <see cref="WeakReference"/> to the <paramref name="delegate"/>'s <see cref="Delegate.Target"/>.</param>
        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            // A null delegate is rejected with ArgumentException rather than
            // ArgumentNullException.
            if (@delegate == null)
            {
                throw new ArgumentException("delegate");
            }
            
            // Strong mode keeps the delegate itself. Weak mode keeps only the target weakly, plus
            // the method and delegate type needed to rebuild it.
            if (keepReferenceAlive)
            {
                this.delegate_ = @delegate;
            }
            else
            {
                // A static method has a null Target. TryGetDelegate checks IsStatic first, so this
                // weak reference is then never consulted.
                this.weakReference_ = new WeakReference(@delegate.Target);
                this.method_ = @delegate.Method;
                // The exact delegate type is kept so the rebuilt delegate casts back to Action or
                // Predicate in EventSubscription.
                this.delegateType_ = @delegate.GetType();
            }
        }

        /// <summary>
        /// <para>Gets the <see cref="Delegate"/> that this refers to.</para>
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// <para>
        /// If this is able to create a delegate, it does so; a delegate to a static method is held for future references.
        /// </para>
        /// <para>
        /// If a previously created delegate is held, it is returned.
        /// </para>
        /// </remarks>
        /// <returns>
        /// <para>
        ///  A <see cref="Delegate"/> to the method pointed to by
        /// <see cref="IDelegateReference.Target">DelegateReference.Target</see>, or <see langword="null"/> if the referenced method is an instance method, and <see cref="IDelegateReference.Target">DelegateReference.Target</see> has been GCed.
        /// </para>
        /// </returns>
        public Delegate Target
		{
			get
            {
                if (this.delegate_ != null)
                    return this.delegate_;

                // Only a delegate to a static method is cached, since it has no target to keep
                // reachable.
                if (this._createdDelegate != null)
                    return this._createdDelegate;

                // A null result is not cached, so each later read retries and again returns null
                // once the target is gone.
                var created = this.TryGetDelegate();
                if (this.method_.IsStatic)
                    this._createdDelegate = created;
        
                return created;
			}
		}

        /// <summary>
        /// Tries to create a <see cref="Delegate"/> from the stored method and weakly referenced target.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// If the method is <see langword="static"/>, always succeeds.
        /// If not, attempts to obtain the target passed to the constructor from the weak reference,
        /// and if it is still alive creates a new <see cref="Delegate"/> using the stored <see cref="MethodInfo"/>.
        /// These weak references prevent the delegate from extending the lifespan of its <see cref="Delegate.Target">Target</see>.
        /// </remarks>
        /// <returns>
        /// <para>
        /// The created <see cref="Delegate"/>, or <see langword="null"/> if the method is not <see langword="static"/>
        /// and its target has been GCed.
        /// </para>
        /// </returns>
        private Delegate TryGetDelegate()
        {
            // A static method needs no target, so this branch always succeeds.
            if (this.method_.IsStatic)
                return Delegate.CreateDelegate(this.delegateType_, null, this.method_);

            // Reading Target once into a local keeps the object alive between the null check and
            // the delegate creation.
            var @object = this.weakReference_.Target;

            if (@object != null)
                return Delegate.CreateDelegate(this.delegateType_, @object, this.method_);

            return null;
        }
    }
}
