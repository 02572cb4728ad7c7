using UnityEngine;

/// <summary>
/// Where the game keeps its files.
/// </summary>
public static class Main
{
    public static string BASE_PATH
    {
        get { return Application.persistentDataPath; }
    }
}
