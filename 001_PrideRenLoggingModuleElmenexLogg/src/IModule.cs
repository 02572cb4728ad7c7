using System;

namespace PrideRen
{
    /// <summary>
    /// A part of the game that is started with Init and stopped with Dispose.
    /// </summary>
    public interface IModule : IDisposable
    {
        bool Init();
    }
}
