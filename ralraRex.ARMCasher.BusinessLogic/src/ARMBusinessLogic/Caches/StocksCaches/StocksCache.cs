using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic.Caches.StocksCaches
{
    /// <summary>
    /// Остатки кассы (партии на складах кассы из локальной БД, представление STOCK_DETAIL) по
    /// глобальному идентификатору партии. Загружается при первом обращении; SetCache
    /// перечитывает остатки (после синхронизации).
    /// </summary>
    public class StocksCache : ICache<Dictionary<Guid, STOCK_DETAIL>>
    {
        private const string CacheKey = "StocksCache";

        private const string Sql = "SELECT * FROM STOCK_DETAIL";

        private readonly ICacheManager _cacheManager;

        public StocksCache(ICacheManager cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            _cacheManager = cacheManager;
        }

        public Dictionary<Guid, STOCK_DETAIL> GetCache()
        {
            Dictionary<Guid, STOCK_DETAIL> cache;
            if (!_cacheManager.TryGetValue(CacheKey, out cache))
            {
                SetCache();
                _cacheManager.TryGetValue(CacheKey, out cache);
            }
            return cache;
        }

        public void SetCache()
        {
            Dictionary<Guid, STOCK_DETAIL> cache = new Dictionary<Guid, STOCK_DETAIL>();
            foreach (STOCK_DETAIL stock in LocalDb.Query<STOCK_DETAIL>(Sql))
                cache[stock.ID_LOT_GLOBAL] = stock;
            _cacheManager.Set(CacheKey, cache);
        }

        /// <summary>
        /// Заменяет в кэше партии stocks (после изменения остатков кассой).
        /// </summary>
        public void Update(IEnumerable<STOCK_DETAIL> stocks)
        {
            Dictionary<Guid, STOCK_DETAIL> cache = GetCache();
            foreach (STOCK_DETAIL stock in stocks.Where(s => s != null))
                cache[stock.ID_LOT_GLOBAL] = stock;
        }
    }
}
