/*
 * Wraps a MemoryCache as an ICacheManager. Reads return a value only when it has the requested
 * type, and writes store it with no expiry. Storing null removes the key. Create uses the
 * process-wide default cache, so every manager made by it sees the same entries.
 */
using System;
using System.Runtime.Caching;
using ralraRex.ARMCacheManager.Interfaces;

namespace ralraRex.ARMCacheManager
{
    /// <summary>
    /// Кэши рабочего места в памяти процесса (System.Runtime.Caching.MemoryCache): значения живут,
    /// пока их не заменят или не удалят.
    /// </summary>
    public class MemoryCacheManager : ICacheManager
    {
        private readonly MemoryCache _cache;

        public MemoryCacheManager(MemoryCache cache)
        {
            if (cache == null)
                throw new ArgumentNullException("cache");
            _cache = cache;
        }

        /// <summary>
        /// Менеджер общего кэша процесса (MemoryCache.Default).
        /// </summary>
        public static MemoryCacheManager Create()
        {
            return new MemoryCacheManager(MemoryCache.Default);
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object cached = _cache.Get(key);
            // A missing key gives null, which fails this check, and so does a value of another
            // type; either way the result is default(T) and false.
            if (cached is T)
            {
                value = (T)cached;
                return true;
            }
            value = default(T);
            return false;
        }

        public void Set<T>(string key, T value)
        {
            // MemoryCache rejects null values, so null is stored as removal; a later TryGetValue
            // for this key returns false.
            if (value == null)
                _cache.Remove(key);
            else
                _cache.Set(key, value, ObjectCache.InfiniteAbsoluteExpiration);
        }

        public void Remove(string key)
        {
            _cache.Remove(key);
        }
    }
}
