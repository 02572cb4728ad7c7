using PrideRen.EventModel;

namespace PrideRen.Store.Events
{
    /// <summary>
    /// The user opened a tab of the shop.
    /// </summary>
    public class ShopTabActivateEvent : CompositeEvent<ShopTabActivateArgs>
    {
    }

    public class ShopTabActivateArgs
    {
        public ShopTabActivateArgs(ItemTab tab)
        {
            Tab = tab;
        }

        public ItemTab Tab { get; private set; }
    }
}
