/*
 * Content record of a cross-promotion; visibleCondition is a script method like those
 * ElmenexHelpers.IsConditionValid evaluates.
 */
using PrideRen.AmfModule.NewJsTree;

public class CrossPromos
{
    public int id;
    public int order;
    public string iconAsset;
    public string pictureAsset;
    public string viewAnalytics;
    public string linkAnalytics;
    public string link;
    public string linkText;
    public JsMethod visibleCondition;
}
