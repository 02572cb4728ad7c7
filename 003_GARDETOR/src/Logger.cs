using System;

/// <summary>
/// The game's older logging calls, written to the game log (<see cref="Logs"/>).
/// </summary>
public static class Logger
{
    public static void AddRecord(string title)
    {
        Logs.Add(title, LoggerLevel.INFO);
    }

    public static void AddRecord(string title, LoggerLevel.Level level)
    {
        Logs.Add(title, level);
    }

    public static void AddRecord(string title, object obj, LoggerLevel.Level level)
    {
        Logs.Add(title, obj, level);
    }

    public static void AddRecord(Exception exception)
    {
        Logs.Add(exception);
    }

    public static void DumpError(Exception exception)
    {
        Logs.Add(exception);
    }
}
