/*
 * Sends log entries to the Unity console, choosing error, warning or plain output by level. Init
 * registers this instance through Logs.InternalInit, and Dispose shuts Logs down only when its
 * active logger is a UnityLogger.
 */
using PrideRen;
using System;
using System.Diagnostics;

namespace PrideRen.LoggingModule.UnityLogging
{
    public class UnityLogger : ILogger, IModule, IDisposable
    {
        private System.Type _selfType = typeof(UnityLogger);

        public bool Init()
        {
            return Logs.InternalInit(this);
        }

        public void Dispose()
        {
            // IsInitiated is tested first so GetLogger is read only after initialisation.
            if (Logs.IsInitiated && Logs.GetLogger.GetType() == _selfType)
            {
                Logs.Dispose();
            }
        }

        public void Add(string title, object obj, LoggerLevel.Level loggerLevel, StackTrace stackTrace)
        {
            // For example, title "Load" with obj 42 gives "Load\n42", and a null obj leaves only
            // the title.
            string log = title;
            if(obj != null)
            {
                log += $"\n{obj}";
            }

            // Error levels are tested before warning levels, and any other level goes to
            // Debug.Log.
            if(IsErrorLoggerLevel(loggerLevel))
            {
                UnityEngine.Debug.LogError(log);
            }
            else if(IsWarningLoggerLevel(loggerLevel))
            {
                UnityEngine.Debug.LogWarning(log);
            }
            else
            {
                UnityEngine.Debug.Log(log);
            }
        }

        private bool IsErrorLoggerLevel(LoggerLevel.Level loggerLevel)
        {
            return loggerLevel == LoggerLevel.ERROR || loggerLevel == LoggerLevel.UNITY_ERROR || loggerLevel == LoggerLevel.ASSET_ERROR;
        }

        private bool IsWarningLoggerLevel(LoggerLevel.Level loggerLevel)
        {
            return loggerLevel == LoggerLevel.WARNING || loggerLevel == LoggerLevel.UNITY_WARNING;
        }
    }
}
