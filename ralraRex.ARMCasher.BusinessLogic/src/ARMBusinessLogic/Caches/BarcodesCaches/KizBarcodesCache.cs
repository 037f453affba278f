/*
 * Groups all KIZ_LOT rows of the local database by the GTIN that GtinOf extracts, cached through
 * LocalCache.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMBusinessLogic.Caches.BarcodesCaches
{
    /// <summary>
    /// Коды маркировки партий кассы (таблица KIZ_LOT): GTIN → коды с этим GTIN и их партии.
    /// </summary>
    public class KizBarcodesCache : LocalCache<Dictionary<string, List<KizLot>>>
    {
        public KizBarcodesCache(ICacheManager cacheManager)
            : base(cacheManager)
        {
        }

        protected override string CacheKey => "KizBarcodesCache";

        protected override Dictionary<string, List<KizLot>> Load()
        {
            return LocalDb.Query<KizLot>(
                    "SELECT ID_KIZ_GLOBAL, ID_LOT_GLOBAL, ID_KIZ_LOT_INPUT, ID_KIZ_PARENT, ID_KIZ_PALLET, BARCODE, GTIN_SGTIN, NUMERATOR, DENOMINATOR " +
                    "FROM KIZ_LOT")
                .GroupBy(k => GtinOf(k))
                .ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>GTIN кода маркировки (14 цифр после "01"; иначе код целиком).</summary>
        public static string GtinOf(KizLot kiz)
        {
            // GTIN_SGTIN is used before BARCODE; if both are null the code is empty and is
            // returned as is.
            string code = kiz.GTIN_SGTIN ?? kiz.BARCODE ?? string.Empty;
            // A 16-character code "0112345678901234" gives "12345678901234". A 15-character code
            // starting with "01" fails this test and falls to the next line, which returns its
            // first 14 characters.
            if (code.StartsWith("01") && code.Length >= 16)
                return code.Substring(2, 14);
            return code.Length >= 14 ? code.Substring(0, 14) : code;
        }
    }
}
