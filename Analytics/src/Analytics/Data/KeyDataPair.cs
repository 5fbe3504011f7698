namespace Analytics.Data
{
    /// <summary>
    /// An immutable key with its data.
    /// </summary>
    public class KeyDataPair<TKey, TData>
    {
        public KeyDataPair(TKey key, TData data)
        {
            Key = key;
            Data = data;
        }

        public TKey Key { get; private set; }

        public TData Data { get; private set; }
    }
}
