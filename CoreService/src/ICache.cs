namespace CoreService
{
    /// <summary>
    /// A cache of values by key that can be emptied at once.
    /// </summary>
    public interface ICache<TKey, TValue>
    {
        bool Contains(TKey key);

        bool TryGet(TKey key, out TValue value);

        TValue Get(TKey key);

        bool TryAdd(TKey key, TValue value);

        void Invalidate();
    }
}
