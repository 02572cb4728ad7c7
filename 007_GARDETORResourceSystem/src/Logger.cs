/*
 * Static facade that forwards every call to one ILogger supplied through Init. No call checks for
 * a logger, so logging before Init throws a NullReferenceException. Init replaces any earlier
 * logger; ResourceStorage calls it only while IsInitialized is false.
 */
using GARDETOR.Common.Utils.Logger;
using System;

namespace GARDETOR.ResourceSystem
{
    public static class Logger
    {
        private static ILogger _logger;
        public static bool IsInitialized
        {
            get
            {
                return _logger != null;
            }
        }

        public static void Init(ILogger logger)
        {
            _logger = logger;
        }

        public static void Log(string message, LogLevel level = LogLevel.Info)
        {
            _logger.Log(message, level);
        }

        public static void LogInfo(string message)
        {
            _logger.LogInfo(message);
        }

        public static void LogDebug(string message)
        {
            _logger.LogDebug(message);
        }


        public static void LogException(Exception e)
        {
            _logger.LogException(e);
        }

        public static void LogError(string message)
        {
            _logger.LogError(message);
        }

        public static void LogWarning(string message)
        {
            _logger.LogWarning(message);
        }
    }
}
