using System;

public static partial class ElmenexHelpers
{
    /// <summary>
    /// Runs the action; an exception it throws is caught, and logged when log is set.
    /// </summary>
    public static void SafeAction(Action action, bool log)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            if (log)
            {
                Logs.Add(e);
            }
        }
    }
}
