using System.Collections.Generic;
using evbenia.UI;

/// <summary>
/// The arsenal window, whose panels list the items of a visual kind.
/// </summary>
public class NTVArsenalWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("NTVArsenalWindow");

    public override int type
    {
        get { return windowType; }
    }

    public static bool IsVisible()
    {
        return WindowManager.Get.HasShownWindow(windowType);
    }

    /// <summary>
    /// The items of the panel's visual kind as arsenal items, each with its notification flag.
    /// </summary>
    public static List<IMetaContentData> GetMetaContent(ArsenalVisualPanelData data, INotificationHub hub)
    {
        return MetaItemVisualContentUtility.GetMetaItemsFromKind(data.Kind)
            .ConvertAll(item => (IMetaContentData)new ArsenalMetaItem(item, data.Category, data.Kind, hub.HasNotification(item)));
    }
}
