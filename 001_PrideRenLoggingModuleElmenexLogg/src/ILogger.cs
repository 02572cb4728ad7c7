using System.Diagnostics;

namespace PrideRen.LoggingModule
{
    /// <summary>
    /// The active logger behind <see cref="Logs"/>.
    /// </summary>
    public interface ILogger
    {
        void Add(string title, object obj, LoggerLevel.Level level, StackTrace stackTrace);
    }
}
