/*
 * Maps ILogger calls onto Debug methods; only Log and LogInfo add a level tag, and LogDebug goes
 * out untagged as a plain Debug.Log.
 */
using System;
using UnityEngine;

namespace GARDETOR.Common.Utils.Logger
{
    /// <summary>
    /// Writes to the engine's console (Debug).
    /// </summary>
    public class UnityConsoleLogger : ILogger
    {
        public void Log(string message, LogLevel level)
        {
            // Every level uses Debug.Log, so LogInfo("text") prints "[Info] text".
            Debug.Log("[" + level + "] " + message);
        }

        public void LogInfo(string message)
        {
            Log(message, LogLevel.Info);
        }

        public void LogDebug(string message)
        {
            Debug.Log(message);
        }

        public void LogException(Exception e)
        {
            Debug.LogException(e);
        }

        public void LogError(string message)
        {
            Debug.LogError(message);
        }

        public void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }
    }
}
