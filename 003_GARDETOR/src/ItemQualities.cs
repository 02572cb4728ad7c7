public class ItemQualities
{
    public int id;
    public string title;
    public int code;
    public string label;
    public string color;
    public string colorBg;
    public string colorTier;
    public string spriteName;
    public int sort;
}
