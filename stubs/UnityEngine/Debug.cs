// Stand-in for the Unity engine's Debug and LogType: messages go to the console (standard error,
// Unity's own log) and to Application.logMessageReceived(Threaded).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Debug logs to standard error and through Application.RaiseLog.
    /// </summary>
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        private static readonly object Sync = new object();

        /// <summary>
        /// Always true here, while Unity gives false in release players.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        /// <summary>
        /// The context is ignored here, while Unity uses it to link the console entry to the
        /// object.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(LogType.Warning, string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        public static void Assert(bool condition, object message = null)
        {
            if (!condition)
            {
                Write(LogType.Assert, message ?? "Assertion failed");
            }
        }

        private static void Write(LogType type, object message, string stackTrace = null)
        {
            string text = message == null ? "Null" : message.ToString();
            if (stackTrace == null)
            {
                // Unity by default records a stack trace for Log and Warning too, but here they
                // get none.
                stackTrace = type == LogType.Log || type == LogType.Warning ? string.Empty : new System.Diagnostics.StackTrace(2, true).ToString();
            }
            lock (Sync)
            {
                Console.Error.WriteLine("[" + type + "] " + text);
            }
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
