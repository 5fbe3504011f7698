/*
 * Stores string values by key; TryGet returns whether the key was found.
 */
namespace Analytics.Data
{
    public interface IKeyValueStore
    {
        void Put(string key, string value);
        bool TryGet(string key, out string value);
    }
}
