using System;
using System.Collections.Generic;
using Interlace.Amf;

/// <summary>
/// One reward of a fight or a chest, from the server's map of its parts: "items" (item id to count
/// gained), "refunds" (item id to count refunded) and "prolongationItems" (item id to seconds
/// added). Items the content does not hold are left out.
/// </summary>
public sealed class FightStatReward
{
    public readonly string key;
    public readonly Dictionary<Items, int> items;
    public readonly Dictionary<Items, int> refunds;
    public readonly Dictionary<Items, int> prolongationItems;

    public FightStatReward(string key, AmfArray data)
    {
        this.key = key;
        items = ReadItems(data, "items");
        refunds = ReadItems(data, "refunds");
        prolongationItems = ReadItems(data, "prolongationItems");
    }

    private static Dictionary<Items, int> ReadItems(AmfArray data, string name)
    {
        var result = new Dictionary<Items, int>();
        var entries = data[name] as AmfArray;
        if (entries != null)
        {
            foreach (var entry in entries.AssociativeElements)
            {
                Items item = ContentMap.Instance.itemsStorage.GetObjectByKey(Convert.ToInt32(entry.Key));
                if (item != null)
                {
                    result[item] = Convert.ToInt32(entry.Value);
                }
            }
        }
        return result;
    }
}
