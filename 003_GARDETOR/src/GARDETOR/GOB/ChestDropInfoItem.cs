/*
 * Pairs a chest content item with an info string.
 */
namespace GARDETOR.GOB
{
    public struct ChestDropInfoItem
    {
        public ChestContentItems item;
        public string info;
    }
}
