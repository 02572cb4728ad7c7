namespace PrideRen.EventModel
{
    /// <summary>
    /// Where a subscriber runs: on the publisher's thread, on the main thread at the dispatcher's
    /// next pass, or on a pool thread.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }
}
