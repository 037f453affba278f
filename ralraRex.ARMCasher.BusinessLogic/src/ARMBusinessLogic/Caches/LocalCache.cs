/*
 * Base for caches of local cash-register data. A subclass supplies a key and a Load method, and
 * the class stores Load's result in the shared ICacheManager under that key.
 */
using System;
using ralraRex.ARMCacheManager.Interfaces;

namespace ralraRex.ARMBusinessLogic.Caches
{
    /// <summary>
    /// Кэш данных локальной БД кассы под ключом CacheKey: загружается (Load) при первом
    /// обращении, SetCache перечитывает.
    /// </summary>
    public abstract class LocalCache<T> : ICache<T> where T : class
    {
        private readonly ICacheManager _cacheManager;

        protected LocalCache(ICacheManager cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            _cacheManager = cacheManager;
        }

        /// <summary>
        /// The key must differ between subclasses, since caches sharing a manager would otherwise
        /// overwrite each other's data.
        /// </summary>
        protected abstract string CacheKey { get; }

        protected abstract T Load();

        public T GetCache()
        {
            T cache;
            // On a miss Load runs, its result is stored, and the value is then read back from the
            // manager.
            if (!_cacheManager.TryGetValue(CacheKey, out cache))
            {
                SetCache();
                _cacheManager.TryGetValue(CacheKey, out cache);
            }
            return cache;
        }

        public void SetCache()
        {
            _cacheManager.Set(CacheKey, Load());
        }
    }
}
