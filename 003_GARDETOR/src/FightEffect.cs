/// <summary>
/// Plain content record of public fields for a fight effect, with no logic of its own; perkTplId
/// holds a numeric id.
/// </summary>
public class FightEffect
{
    public int id;
    public string title;
    public string selfPrefab;
    public string sidePrefab;
    public string sidePrefabDollCode;
    public string soundClip;
    public string soundClipEnd;
    public string soundClipMiddle;
    public double effectDuration;
    public bool visibilityOverlay;
    public string colorIcon;
    public string colorTimer;
    public int perkTplId;
}
