/*
 * Maps the running Unity platform to the short name the server uses for it.
 */
using UnityEngine;

public static class PlatformUtility
{
    /// <summary>
    /// The server's name for the platform the client runs on.
    /// </summary>
    public static string GetPlatformName()
    {
        // A desktop system's editor and player share one name, so running in the editor reports as
        // that platform.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                return "ios";
            case RuntimePlatform.Android:
                return "android";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "win";
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return "osx";
            case RuntimePlatform.LinuxPlayer:
            case RuntimePlatform.LinuxEditor:
                return "linux";
            // Any other platform, WebGL included, gets null, so callers must handle a missing
            // name.
            default:
                return null;
        }
    }
}
