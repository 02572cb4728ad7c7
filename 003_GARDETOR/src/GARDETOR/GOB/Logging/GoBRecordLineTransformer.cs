using System;
using System.Diagnostics;
using PrideRen.LoggingModule.ElmenexLogging;

namespace GARDETOR.GOB.Logging
{
    /// <summary>
    /// The game's log line: time, level and title, then the object, and the stack trace of the game's
    /// own errors (the engine's come with theirs).
    /// </summary>
    public class GoBRecordLineTransformer : IRecordLineTransformer
    {
        public string Transform(DateTime time, string title, string obj, LoggerLevel.Level level, StackTrace stackTrace)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", time, level, title);
            if (obj != null)
            {
                line += "\n" + obj;
            }
            if (stackTrace != null && level.Value < LoggerLevel.UNITY_ERROR.Value)
            {
                line += "\n" + stackTrace;
            }
            return line;
        }
    }
}
