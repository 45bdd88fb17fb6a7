using System.Collections.Concurrent;

namespace VeldeVo.SecDev.Cache
{
    /// <summary>
    /// Kinds of cached data; a key starts with its kind.
    /// </summary>
    public enum CacheModel
    {
        Template
    }

    /// <summary>
    /// In-memory cache of the process: items stay until they are removed.
    /// </summary>
    public interface IPmCache
    {
        object Get(string key);

        void AddInstanceCacheItem(object value, string key);

        void Remove(string key);
    }

    /// <summary>
    /// Cache held by one instance; each helper owns its own items.
    /// </summary>
    public class PmCacheHelper : IPmCache
    {
        private readonly ConcurrentDictionary<string, object> _items = new ConcurrentDictionary<string, object>();

        public object Get(string key)
        {
            object value;
            return _items.TryGetValue(key, out value) ? value : null;
        }

        public void AddInstanceCacheItem(object value, string key)
        {
            _items[key] = value;
        }

        public void Remove(string key)
        {
            object value;
            _items.TryRemove(key, out value);
        }
    }
}
