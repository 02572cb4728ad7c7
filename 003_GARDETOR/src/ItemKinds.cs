/*
 * Holds an item kind: its id, title, label, interface skills map, visual kind id, category and
 * store settings.
 */
using System.Collections.Generic;

public class ItemKinds
{
    public int id;
    public string title;
    public string label;
    public Dictionary<string, int> interfaceSkills;
    public int visualKindId;
    public string categoryName;
    public bool showCategory;
    public bool showQuality;
    public string storeTitle;
}
