using System.Collections.Generic;
using evbenia.collections.generic;

/// <summary>
/// What opening customization items gave, by the opened item's id: the item received and the money
/// refunded, each with its count; with the event the items belonged to, if any.
/// </summary>
public class CustomizationOpenEntry
{
    public class Entry
    {
        public Pair<Items, int> Item;
        public Pair<Items, int> RefundMoney;
    }

    private readonly Dictionary<int, Entry> _entriesMap = new Dictionary<int, Entry>();

    public CustomizationOpenEntry(Events linkedEvent)
    {
        LinkedEvent = linkedEvent;
    }

    public Events LinkedEvent { get; private set; }

    public bool HasLinkedEvent
    {
        get { return LinkedEvent != null; }
    }

    public Dictionary<int, Entry> EntriesMap
    {
        get { return _entriesMap; }
    }
}
