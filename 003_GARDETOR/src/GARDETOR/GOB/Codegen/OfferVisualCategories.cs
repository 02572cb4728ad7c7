/*
 * A visual category of offers: id, title, code and picture asset.
 */
namespace GARDETOR.GOB.Codegen
{
    public class OfferVisualCategories
    {
        public int id;
        public string title;
        public string code;
        public string pictureAsset;
    }
}
