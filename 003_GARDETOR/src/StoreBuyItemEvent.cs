/*
 * Event for a store purchase, carrying the store item id, the amount and the user item id as a
 * string.
 */
using PrideRen.EventModel;

public class StoreBuyItemEvent : CompositeEvent<StoreBuyItemEvent.Args> {
    public class Args {
        public int storeItemId;
        public int amount;
        public string userItemId;

        public Args(int storeItemId, int amount, string userItemId) {
            this.storeItemId = storeItemId;
            this.amount = amount;
            this.userItemId = userItemId;
        }
    }
}
