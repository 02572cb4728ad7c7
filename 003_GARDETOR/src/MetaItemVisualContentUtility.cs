using System.Collections.Generic;

/// <summary>
/// Where an item stands in the arsenal: its kind's visual kind names the visual category, whose
/// code is the ArsenalCategory.
/// </summary>
public static class MetaItemVisualContentUtility
{
    /// <summary>
    /// Without a kind, visual kind or category in the content the result is (ArsenalCategory)(-1),
    /// which no category matches.
    /// </summary>
    public static ArsenalCategory GetCategory(Items item)
    {
        ContentMap content = ContentMap.Instance;
        ItemKinds kind = item == null ? null : content.itemKinds.GetObjectByKey(item.kindId);
        ItemVisualKind visualKind = kind == null ? null : content.itemVisualKinds.GetObjectByKey(kind.visualKindId);
        ItemVisualCategory category = visualKind == null ? null : content.itemVisualCategories.GetObjectByKey(visualKind.categoryId);
        return category == null ? (ArsenalCategory)(-1) : (ArsenalCategory)category.code;
    }

    public static ArsenalCategory GetCategoryByMetaItem(MetaItem metaItem)
    {
        return GetCategory(metaItem.Item);
    }

    public static ArsenalKind GetKindByItemVisualKind(ItemVisualKind kind)
    {
        return (ArsenalKind)kind.realCode;
    }

    /// <summary>
    /// The content's items of the visual kind, as the user holds them where the user does.
    /// </summary>
    public static List<MetaItem> GetMetaItemsFromKind(ItemVisualKind kind)
    {
        var result = new List<MetaItem>();
        foreach (Items item in ContentMap.Instance.itemsStorage.GetObjects())
        {
            ItemKinds itemKind = ContentMap.Instance.itemKinds.GetObjectByKey(item.kindId);
            if (itemKind != null && itemKind.visualKindId == kind.id)
            {
                UserItemData held = UserItemsController.Get.GetUserItemDataByItemId(item.id);
                result.Add(held != null ? new MetaItem(held) : new MetaItem(item));
            }
        }
        return result;
    }
}
