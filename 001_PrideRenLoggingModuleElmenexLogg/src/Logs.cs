using System;
using System.Diagnostics;
using PrideRen.LoggingModule;

/// <summary>
/// The game's log: records at or below <see cref="LevelFilter"/> go, with the caller's stack trace,
/// to the one active logger. Nothing is recorded until a logger is installed.
/// </summary>
public static class Logs
{
    private static readonly object _sync = new object();
    private static ILogger _logger;

    public static ulong LevelFilter { get; set; } = ulong.MaxValue;

    public static bool IsInitiated
    {
        get { return _logger != null; }
    }

    public static ILogger GetLogger
    {
        get { return _logger; }
    }

    /// <summary>
    /// Installs the active logger; false while another one is installed.
    /// </summary>
    public static bool InternalInit(ILogger logger)
    {
        lock (_sync)
        {
            if (_logger != null && _logger != logger)
            {
                return false;
            }
            _logger = logger;
            return true;
        }
    }

    public static void Dispose()
    {
        lock (_sync)
        {
            _logger = null;
        }
    }

    public static void Add(string title, LoggerLevel.Level level)
    {
        Write(title, null, level);
    }

    public static void Add(string title, object obj, LoggerLevel.Level level)
    {
        Write(title, obj, level);
    }

    public static void Add(string title, object obj)
    {
        Write(title, obj, LoggerLevel.INFO);
    }

    public static void Add(Exception exception)
    {
        Write(exception.GetType().Name + ": " + exception.Message, exception, LoggerLevel.ERROR);
    }

    public static void AddFormat(string format, LoggerLevel.Level level, params object[] args)
    {
        Write(string.Format(format, args), null, level);
    }

    public static void AddFormat(string format, params object[] args)
    {
        Write(string.Format(format, args), null, LoggerLevel.INFO);
    }

    private static void Write(string title, object obj, LoggerLevel.Level level)
    {
        ILogger logger = _logger;
        if (logger == null || level.Value > LevelFilter)
        {
            return;
        }
        logger.Add(title, obj, level, new StackTrace(2, false));
    }
}
