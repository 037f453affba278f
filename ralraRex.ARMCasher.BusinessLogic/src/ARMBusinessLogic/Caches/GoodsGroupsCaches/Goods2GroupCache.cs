/*
 * Caches the goods-to-group links of the local database in the shared cache manager, adding each
 * good's global id through the join with GOODS. The list is loaded on the first miss and reloaded
 * by SetCache, the same way as in LocalCache.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.ARMBusinessLogic.Caches.GoodsGroupsCaches
{
    /// <summary>
    /// Товары групп товаров (локальная БД кассы). Загружается при первом обращении; SetCache перечитывает.
    /// </summary>
    public class Goods2GroupCache : ICache<List<ARM_GOODS_2_GROUP>>
    {
        private const string CacheKey = "Goods2GroupCache";

        /// <summary>
        /// The inner join drops links whose good is missing from GOODS.
        /// </summary>
        private const string Sql = "SELECT g2g.ID_GOODS, g.ID_GOODS_GLOBAL, g2g.ID_GOODS_GROUP FROM GOODS_2_GROUP g2g JOIN GOODS g ON g.ID_GOODS = g2g.ID_GOODS";

        private readonly ICacheManager _cacheManager;

        public Goods2GroupCache(ICacheManager cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            _cacheManager = cacheManager;
        }

        public List<ARM_GOODS_2_GROUP> GetCache()
        {
            List<ARM_GOODS_2_GROUP> cache;
            // On a miss the list is loaded and stored, then read back from the manager.
            if (!_cacheManager.TryGetValue(CacheKey, out cache))
            {
                SetCache();
                _cacheManager.TryGetValue(CacheKey, out cache);
            }
            return cache;
        }

        public void SetCache()
        {
            _cacheManager.Set(CacheKey, LocalDb.Query<ARM_GOODS_2_GROUP>(Sql));
        }
    }
}
