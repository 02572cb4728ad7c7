/*
 * Reads the touch-control toggles from PlayerPrefs each time a property is asked, through one
 * shared instance.
 */
using UnityEngine;

/// <summary>
/// The touch controls' settings, as the settings screen keeps them in PlayerPrefs.
/// </summary>
public class MobileSettingsController
{
    private static readonly MobileSettingsController _instance = new MobileSettingsController();

    public static MobileSettingsController Get
    {
        get { return _instance; }
    }

    public bool AutoFire
    {
        // A stored 0 turns a setting off; any other value, or no stored key, counts as on. The
        // same holds for each toggle below.
        get { return PlayerPrefs.GetInt("mobile.autoFire", 1) != 0; }
    }

    public bool AutoAim
    {
        get { return PlayerPrefs.GetInt("mobile.autoAim", 1) != 0; }
    }

    public bool AutoHorizon
    {
        get { return PlayerPrefs.GetInt("mobile.autoHorizon", 1) != 0; }
    }

    public bool EnableStickMovement
    {
        get { return PlayerPrefs.GetInt("mobile.stickMovement", 1) != 0; }
    }
}
