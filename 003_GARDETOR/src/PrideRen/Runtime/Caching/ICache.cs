namespace PrideRen.Runtime.Caching
{
    /// <summary>
    /// A bounded key-value cache; Get returns default(TVal) for a missing key, and Prune drops what
    /// the cache's rule no longer keeps.
    /// </summary>
    public interface ICache<TKey, TVal>
    {
        void Put(TKey key, TVal val);

        TVal Get(TKey key);

        bool ContainsKey(TKey key);

        void Remove(TKey key);

        void Clear();

        void Prune();
    }
}
