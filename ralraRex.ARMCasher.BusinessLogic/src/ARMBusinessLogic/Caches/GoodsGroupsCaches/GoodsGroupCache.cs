/*
 * Caches the non-deleted goods groups of the local database in the shared cache manager. The list
 * is loaded on the first miss and reloaded by SetCache, following the same steps as LocalCache.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.ARMBusinessLogic.Caches.GoodsGroupsCaches
{
    /// <summary>
    /// Группы товаров (локальная БД кассы). Загружается при первом обращении; SetCache перечитывает.
    /// </summary>
    public class GoodsGroupCache : ICache<List<GOODS_GROUP>>
    {
        private const string CacheKey = "GoodsGroupCache";

        /// <summary>
        /// Deleted groups are excluded, so a group whose parent was deleted can point to an id that
        /// is absent from the list.
        /// </summary>
        private const string Sql = "SELECT ID_GOODS_GROUP, ID_PARENT_GROUP, NAME, COMMENT FROM GOODS_GROUP WHERE DATE_DELETED IS NULL";

        private readonly ICacheManager _cacheManager;

        public GoodsGroupCache(ICacheManager cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            _cacheManager = cacheManager;
        }

        public List<GOODS_GROUP> GetCache()
        {
            List<GOODS_GROUP> cache;
            if (!_cacheManager.TryGetValue(CacheKey, out cache))
            {
                SetCache();
                _cacheManager.TryGetValue(CacheKey, out cache);
            }
            return cache;
        }

        public void SetCache()
        {
            // The new list replaces any value already stored under the key.
            _cacheManager.Set(CacheKey, LocalDb.Query<GOODS_GROUP>(Sql));
        }
    }
}
