using System;
using System.Collections.Generic;
using System.Linq;
using evbenia.collections.generic;
using Interlace.Amf;

/// <summary>
/// One reward of a fight or a chest, from the server's map of its parts: "items" (item id to count
/// gained), "refunds" (item id to count refunded), "prolongationItems" (item id to seconds added),
/// "itemsExperience" (item id to experience) and "attrs" (user attribute to amount). Items the
/// content does not hold are left out.
/// </summary>
public sealed class FightStatReward
{
    public readonly string key;
    public readonly Dictionary<Items, int> items;
    public readonly Dictionary<Items, int> refunds;
    public readonly Dictionary<Items, int> prolongationItems;
    public readonly List<Pair<MetaItem, int>> ItemsExperience;
    public readonly List<Pair<MetaItem, int>> ItemsRewards;
    public readonly List<Pair<string, int>> Attributes;

    public FightStatReward(string key, AmfArray data)
    {
        this.key = key;
        items = ReadItems(data, "items");
        refunds = ReadItems(data, "refunds");
        prolongationItems = ReadItems(data, "prolongationItems");
        ItemsExperience = ToMetaItems(ReadItems(data, "itemsExperience"));
        ItemsRewards = ToMetaItems(items);
        Attributes = Entries(data, "attrs").Select(entry => new Pair<string, int> { first = entry.Key, second = Convert.ToInt32(entry.Value) }).ToList();
    }

    private static Dictionary<Items, int> ReadItems(AmfArray data, string name)
    {
        var result = new Dictionary<Items, int>();
        foreach (var entry in Entries(data, name))
        {
            Items item = ContentMap.Instance.itemsStorage.GetObjectByKey(Convert.ToInt32(entry.Key));
            if (item != null)
            {
                result[item] = Convert.ToInt32(entry.Value);
            }
        }
        return result;
    }

    private static IEnumerable<KeyValuePair<string, object>> Entries(AmfArray data, string name)
    {
        var entries = data[name] as AmfArray;
        return entries != null ? entries.AssociativeElements : Enumerable.Empty<KeyValuePair<string, object>>();
    }

    private static List<Pair<MetaItem, int>> ToMetaItems(Dictionary<Items, int> counts)
    {
        return counts.Select(count => new Pair<MetaItem, int> { first = new MetaItem(count.Key), second = count.Value }).ToList();
    }
}
