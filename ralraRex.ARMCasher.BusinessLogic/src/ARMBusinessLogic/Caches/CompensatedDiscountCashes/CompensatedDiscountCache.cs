/*
 * Keeps the whole COMPENSATED_DISCOUNT_DETAIL table of the local database in the shared cache
 * manager under a fixed key. GetCache loads the list on the first miss, and SetCache reloads it
 * and replaces the stored value. The logic is the same as LocalCache's, but the class does not
 * derive from it.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMCacheManager.Interfaces;

namespace ralraRex.ARMBusinessLogic.Caches.CompensatedDiscountCashes
{
    /// <summary>
    /// Партии с компенсируемыми скидками (локальная БД кассы, COMPENSATED_DISCOUNT_DETAIL).
    /// Загружается при первом обращении; SetCache перечитывает.
    /// </summary>
    public class CompensatedDiscountCache : ICache<List<COMPENSATED_DISCOUNT_DETAIL>>
    {
        private const string CacheKey = "CompensatedDiscountCache";

        private const string Sql =
            "SELECT ID_LOT_GLOBAL, ID_GOODS_GLOBAL, INTERNAL_BARCODE, ID_DISCOUNT2_PROGRAM_GLOBAL, DISCOUNT_VALUE, IS_MY_HEALTH_ONLY " +
            "FROM COMPENSATED_DISCOUNT_DETAIL";

        private readonly ICacheManager _cacheManager;

        public CompensatedDiscountCache(ICacheManager cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            _cacheManager = cacheManager;
        }

        public List<COMPENSATED_DISCOUNT_DETAIL> GetCache()
        {
            List<COMPENSATED_DISCOUNT_DETAIL> cache;
            if (!_cacheManager.TryGetValue(CacheKey, out cache))
            {
                SetCache();
                _cacheManager.TryGetValue(CacheKey, out cache);
            }
            return cache;
        }

        public void SetCache()
        {
            // Called directly, this rereads the table even if a value is already cached.
            _cacheManager.Set(CacheKey, LocalDb.Query<COMPENSATED_DISCOUNT_DETAIL>(Sql));
        }
    }
}
