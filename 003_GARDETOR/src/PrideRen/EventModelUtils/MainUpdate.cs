namespace PrideRen.EventModelUtils
{
    using PrideRen.EventModel;

    /// <summary>
    /// Published once a frame on the main thread by GameManager.Update.
    /// </summary>
    public class MainUpdate : CompositeEvent
    {
    }
}
