/*
 * An offer collage's content record: id, title and filter string.
 */
namespace GARDETOR.GOB.Codegen
{
    public class OfferCollage
    {
        public int id;
        public string title;
        public string gdFilter;
    }
}
