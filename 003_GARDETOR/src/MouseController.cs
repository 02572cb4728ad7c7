using UnityEngine;

/// <summary>
/// The aiming sensitivity, as the settings screen keeps it in PlayerPrefs.
/// </summary>
public class MouseController
{
    private static readonly MouseController _instance = new MouseController();

    public static MouseController Get
    {
        get { return _instance; }
    }

    public float Sensitive
    {
        get { return PlayerPrefs.GetFloat("mouse.sensitive", 1f); }
    }
}
