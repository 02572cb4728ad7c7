/*
 * A refund amount: a count paired with its money type.
 */
namespace GARDETOR.GOB
{
    public struct ItemRefundInfo
    {
        public MoneyTypes money;
        public int count;
    }
}
