using Interlace.Amf;
using PrideRen.AmfModule.NewJsTree;

public class Events
{
    public int id;
    public string title;
    public int eventGroupId;
    public int validity;
    public string description;
    public string pictureAssetName;
    public bool hidden;
    public int eventSettings;
    public JsMethod visibleCondition;
    public JsMethod applyCondition;
    public JsMethod startImpact;
    public JsMethod finishImpact;
    /// <summary>
    /// The ids of the items that the event offers.
    /// </summary>
    public AmfArray items;

    /// <summary>
    /// The event's decorations for the event window (named by eventSettings), or null.
    /// </summary>
    public EventDecorations Decoration
    {
        get { return ContentMap.Instance.eventDecorations.GetObjectByKey(eventSettings); }
    }
}
