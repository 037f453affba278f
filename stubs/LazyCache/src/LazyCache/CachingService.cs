// Stand-in for LazyCache's CachingService (0.x API): an ObjectCache whose factories run once per key,
// however many callers ask at the same time; a factory that throws leaves nothing cached.
using System;
using System.Runtime.Caching;

namespace LazyCache
{
    public class CachingService : IAppCache
    {
        private readonly ObjectCache _cache;

        public CachingService(ObjectCache cache)
        {
            if (cache == null) throw new ArgumentNullException("cache");
            _cache = cache;
            DefaultCacheDuration = 60 * 20;
        }

        /// <summary>Seconds an entry lives when no policy is given.</summary>
        public int DefaultCacheDuration { get; set; }

        public T GetOrAdd<T>(string key, Func<T> addItemFactory, CacheItemPolicy policy)
        {
            var added = new Lazy<T>(addItemFactory);
            if (policy == null)
                policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(DefaultCacheDuration) };
            var existing = _cache.AddOrGetExisting(key, added, policy);
            if (existing != null && !(existing is Lazy<T>))
                return (T)existing;
            try
            {
                return ((Lazy<T>)existing ?? added).Value;
            }
            catch
            {
                _cache.Remove(key);
                throw;
            }
        }
    }
}
