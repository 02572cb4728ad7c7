using System.Collections.Generic;
using PrideRen.EventModel;

/// <summary>
/// The consumables on a fight member's belt, by slot, as the battle client counts them; each change
/// goes out as BeltItemDataChangedEvent.
/// </summary>
public class BeltItemsHelper
{
    public class BeltItemInfo
    {
        public int slotId;
        public int count;
    }

    private readonly List<BeltItemInfo> _items = new List<BeltItemInfo>();

    public BeltItemInfo GetBeltItemInSlot(int slotId)
    {
        return _items.Find(item => item.slotId == slotId);
    }

    public void SetBeltItem(int slotId, int count)
    {
        BeltItemInfo item = GetBeltItemInSlot(slotId);
        if (item == null)
        {
            _items.Add(item = new BeltItemInfo { slotId = slotId });
        }
        item.count = count;
        GlobalEvents.GetEvent<BeltItemDataChangedEvent>().Publish(new BeltItemDataChangedEvent.Args { BeltItem = item });
    }
}

public class BeltItemDataChangedEvent : CompositeEvent<BeltItemDataChangedEvent.Args>
{
    public class Args
    {
        public BeltItemsHelper.BeltItemInfo BeltItem;
    }
}
