/// <summary>
/// Plain data fields; nothing here checks ranges or units.
/// </summary>
public class MapModePoints
{
    public int id;
    public int x;
    public int z;
    public int radius;
    public int scorePerTick;
    public int captureDuration;
    public int yTop;
    public int yBottom;
    public int mapModeId;
    public string label;
    public string path;
    public int progressTeamId;
    public float labelOffset;
}
