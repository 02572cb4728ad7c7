/*
 * Holds a skin record. Quality resolves the quality key in ContentMap's item qualities on every
 * read and does not cache the result.
 */
using System.Collections.Generic;

public class ItemSkins
{
    public int id;
    public int order;
    public string title;
    public string assetName;
    public string iconAssetName;
    public List<int> slots;
    public int quality;
    public string description;
    public int skinItemUse;
    public int skinItemPart;
    public bool hideFromArsenal;

    public ItemQualities Quality
    {
        get { return ContentMap.Instance.itemQualities.GetObjectByKey(quality); }
    }
}
