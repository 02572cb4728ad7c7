/*
 * Defines a two-level LogLevel and a logger contract with one method per message kind.
 */
using System;

namespace GARDETOR.Common.Utils.Logger
{
    public enum LogLevel
    {
        General,
        Info
    }

    /// <summary>
    /// Where the resource system writes its log.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Only this method takes a LogLevel.
        /// </summary>
        void Log(string message, LogLevel level);
        void LogInfo(string message);
        void LogDebug(string message);
        void LogException(Exception e);
        void LogError(string message);
        void LogWarning(string message);
    }
}
