/*
 * Event whose payload pairs an advert identifier with a product identifier; the nested Args holds
 * both and formats them for log output.
 */
using PrideRen.EventModel;

public class AdvertBannerClickResultsEvent : CompositeEvent<AdvertBannerClickResultsEvent.Args> {
    public class Args {
        public string advert;
        public string productId;

        public Args(string advert, string productId) {
            this.advert = advert;
            this.productId = productId;
        }

        public override string ToString() {
            return string.Format("[AdvertBannerClickResultsEvent.Args advert={0} productId={1}]", advert, productId);
        }
    }
}
