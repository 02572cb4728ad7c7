namespace PrideRen.EventModel
{
    using System;

    /// <summary>
    /// A delegate held strongly or weakly; Target is null once a weakly held target is collected.
    /// </summary>
    public interface IDelegateReference
    {
        Delegate Target { get; }
    }
}
