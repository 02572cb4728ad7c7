namespace PrideRen.Threading.Dispatching
{
    /// <summary>
    /// ShowSlowTargets logs each main-thread task slower than the dispatcher's threshold.
    /// </summary>
    public enum DebugLevel
    {
        None,
        ShowSlowTargets
    }
}
