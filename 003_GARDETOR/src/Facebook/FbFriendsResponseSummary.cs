/*
 * Holds the total_count field of a friends response summary.
 */
namespace Facebook{

    public struct FbFriendsResponseSummary
    {
        public int total_count;
    }

}
