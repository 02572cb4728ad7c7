/*
 * Content record of an event window tab, holding an order and a script visibility condition.
 */
using PrideRen.AmfModule.NewJsTree;

public class EventWindowTabs
{
    public int id;
    public string title;
    public string tabContentAssetName;
    public string tabAssetName;
    public int order;
    public JsMethod visibleCondition;
}
