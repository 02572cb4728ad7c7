namespace evbenia.UI
{
    /// <summary>
    /// New shows a window at once, on top; Stash keeps it waiting until the queue is shown.
    /// </summary>
    public enum WindowQueueType
    {
        New,
        Stash
    }
}
