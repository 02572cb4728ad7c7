using PrideRen.AmfModule.NewJsTree;

public class CollagePic
{
    public int id;
    public int collageId;
    public int offerItem;
    public bool visiblePerks;
    public bool endLine;
    public string skills;
    public int presetPic;
    public int order;
    /// <summary>
    /// Evaluated like the JsMethod conditions in ClanSettings.
    /// </summary>
    public JsMethod visibleCondition;
}
