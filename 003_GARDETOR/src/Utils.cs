using System;

public static class Utils
{
    /// <summary>
    /// The server's time in Unix seconds, as the client's clock tells it.
    /// </summary>
    public static double TimeStampServer()
    {
        return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
    }
}
