namespace PrideRen.EventModel
{
    /// <summary>
    /// One subscriber of an event.
    /// </summary>
    public interface IEventSubscription
    {
        SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// What runs the subscriber on a publish; null once the subscriber is gone.
        /// </summary>
        IExecutionStrategy GetExecutionStrategy();
    }
}
