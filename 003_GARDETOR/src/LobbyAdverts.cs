/*
 * A lobby advert record: text and picture assets, the store item and payment position it points
 * to, order, expiry offset, labels, and a visibleCondition held as a JsMethod.
 */
using PrideRen.AmfModule.NewJsTree;

public class LobbyAdverts
{
    public int id;
    public string text;
    public string pictureAsset;
    public int storeItemId;
    public int paymentPositionId;
    public int order;
    public string attr;
    public int userTask;
    public int expireTimeOffset;
    public bool nakedSale;
    public int buff;
    public string adLabel;
    public string shortTitle;
    public string pictureAssetLobbyPreview;
    public string descriptionOfferWindow;
    public JsMethod visibleCondition;
}
