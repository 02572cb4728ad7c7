/*
 * Contract for buying one StoreItems entry; it gives no return value or callback.
 */
namespace Controllers.Spinner
{
    public interface IStoreItemPurchaser
    {
        void Purchase(StoreItems storeItem);
    }
}
