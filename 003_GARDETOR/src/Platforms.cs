using System.Collections.Generic;

/// <summary>
/// The server console's platform ids, one bit each.
/// </summary>
public static class Platforms
{
    private static readonly Dictionary<int, string> _names = new Dictionary<int, string>
    {
        { 1, "web" }, { 2, "ios" }, { 4, "win" }, { 8, "osx" }, { 16, "android" }, { 32, "linux" }, { 64, "amazon" }, { 1024, "wsa" }
    };

    /// <summary>
    /// The platform's name as PlatformUtility gives it, or null for an unknown id.
    /// </summary>
    public static string GetNameById(int id)
    {
        string name;
        return _names.TryGetValue(id, out name) ? name : null;
    }
}
