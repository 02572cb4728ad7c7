namespace evbenia.collections.generic
{
    /// <summary>
    /// Two values kept together, such as an item and its count.
    /// </summary>
    public class Pair<A, B>
    {
        public A first;
        public B second;
    }
}
