using System;
using System.Collections.Concurrent;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.NortaVel.Api;

namespace ralraRex.ARMBusinessLogic.Caches.Nortavel
{
    /// <summary>
    /// Цены партнёра (метод getPrices его API) по XmlId товара. Загружаются при первом обращении;
    /// SetCache перечитывает их (таймер кассы — раз в сутки или пока цены не получены).
    /// </summary>
    public class NortavelGetPricesCache : ICache<ConcurrentDictionary<string, ResponseGetPrices.Item>>
    {
        private const string CacheKey = "NortavelGetPricesCache";

        private readonly ICacheManager _cacheManager;

        /// <summary>Цены загружены (сбрасывается, когда подходит время ежедневного обновления).</summary>
        public static bool Updated { get; set; }

        /// <summary>Последняя загрузка не дала ни одной цены: загрузить снова.</summary>
        public static bool NeedUpdate { get; private set; }

        public NortavelGetPricesCache(ICacheManager cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            _cacheManager = cacheManager;
        }

        public ConcurrentDictionary<string, ResponseGetPrices.Item> GetCache()
        {
            ConcurrentDictionary<string, ResponseGetPrices.Item> cache;
            if (!_cacheManager.TryGetValue(CacheKey, out cache))
            {
                SetCache();
                _cacheManager.TryGetValue(CacheKey, out cache);
            }
            return cache;
        }

        public void SetCache()
        {
            var api = new NortavelWebApi(new NortavelSettings(""));
            var prices = new ConcurrentDictionary<string, ResponseGetPrices.Item>();
            foreach (var item in api.GetPrices() ?? new System.Collections.Generic.List<ResponseGetPrices.Item>())
            {
                if (item != null && item.XmlId != null)
                    prices[item.XmlId] = item;
            }
            _cacheManager.Set(CacheKey, prices);
            NeedUpdate = prices.Count == 0;
            Updated = true;
        }
    }
}
