/*
 * Builds, from the local database, a map from each manufacturer barcode to the ids of the goods
 * that carry it, cached by LocalCache under its key.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCacheManager.Interfaces;

namespace ralraRex.ARMBusinessLogic.Caches.BarcodesCaches
{
    /// <summary>
    /// Штрихкоды производителей (таблица BAR_CODE): штрихкод → товары с этим штрихкодом.
    /// </summary>
    public class ExternalBarcodesCache : LocalCache<Dictionary<string, List<long>>>
    {
        public ExternalBarcodesCache(ICacheManager cacheManager)
            : base(cacheManager)
        {
        }

        protected override string CacheKey => "ExternalBarcodesCache";

        protected override Dictionary<string, List<long>> Load()
        {
            return LocalDb.Query<BarcodeRow>("SELECT CODE, ID_GOODS FROM BAR_CODE WHERE DATE_DELETED IS NULL")
                .Where(r => !string.IsNullOrEmpty(r.CODE))
                .GroupBy(r => r.CODE)
                .ToDictionary(g => g.Key, g => g.Select(r => r.ID_GOODS).Distinct().ToList());
        }

        private class BarcodeRow
        {
            public string CODE { get; set; }
            public long ID_GOODS { get; set; }
        }
    }
}
