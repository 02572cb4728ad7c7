using UnityEngine;

/// <summary>
/// Facts about the running build that analytics report.
/// </summary>
public class GameBuildParams
{
    public static readonly GameBuildParams Get = new GameBuildParams();

    public string version
    {
        get { return Application.version; }
    }
}
