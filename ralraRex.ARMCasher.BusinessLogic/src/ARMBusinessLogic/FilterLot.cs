/*
 * Narrows a list of lots for the selection window to the kind set in LotType: marketing goods,
 * lots with a compensated discount, My Health lots, rated lots, or goods of the Biopark group. The
 * constructor sets LotType and IsExternCall, and GetLots reads LotType on every call, so changing
 * the property changes later results. The offer and Biopark kinds read shared memory caches
 * through MemoryCacheManager on each call, while the other kinds test only fields of the lots.
 * Discount detail lots support only the My Health kind, and every other kind passes them through.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMBusinessLogic.Caches.GoodsGroupsCaches;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Отбор партий окна подбора по виду (LotType); IsExternCall — отбор задан вызывающим окном, а
    /// не кассиром.
    /// </summary>
    public class FilterLot
    {
        /// <summary>Группа товаров программы "Биопарк".</summary>
        public const string BioparkGroupName = "Биопарк";

        public FilterLot(LotType lotType, bool isExternCall)
        {
            LotType = lotType;
            IsExternCall = isExternCall;
        }

        public LotType LotType { get; set; }

        public bool IsExternCall { get; set; }

        public IEnumerable<STOCK_DETAIL> GetLots(IEnumerable<STOCK_DETAIL> lots)
        {
            // Null input yields an empty sequence rather than an exception.
            if (lots == null)
                return Enumerable.Empty<STOCK_DETAIL>();
            // Every filtering branch materialises its result with ToList, while the default branch
            // returns the very sequence it was given, unfiltered.
            switch (LotType)
            {
                case LotType.ProApteka:
                    return lots.Where(IsMarketing).ToList();
                case LotType.ProAptekaOffer:
                    // The set of lot ids with a compensated discount is rebuilt from the cache on
                    // each call, so a lot matches only while the cache holds a discount row for
                    // it.
                    HashSet<System.Guid> offers = new HashSet<System.Guid>(CompensatedLots());
                    return lots.Where(l => offers.Contains(l.ID_LOT_GLOBAL)).ToList();
                case LotType.MyHealth:
                    return lots.Where(l => l.IS_MY_HEALTH_ONLY).ToList();
                case LotType.Coin:
                    // Only strictly positive ratings count, so a rating of zero or below is
                    // excluded.
                    return lots.Where(l => l.RATING > 0).ToList();
                case LotType.Biopark:
                    // If no group has exactly the Biopark name, the set is empty and no lot
                    // passes.
                    HashSet<long> goods = GroupGoods(BioparkGroupName);
                    return lots.Where(l => goods.Contains(l.ID_GOODS)).ToList();
                default:
                    return lots;
            }
        }

        public IEnumerable<COMPENSATED_DISCOUNT_DETAIL> GetLots(IEnumerable<COMPENSATED_DISCOUNT_DETAIL> lots)
        {
            if (lots == null)
                return Enumerable.Empty<COMPENSATED_DISCOUNT_DETAIL>();
            switch (LotType)
            {
                case LotType.MyHealth:
                    return lots.Where(l => l.IS_MY_HEALTH_ONLY).ToList();
                default:
                    return lots;
            }
        }

        private static bool IsMarketing(STOCK_DETAIL lot)
        {
            // PROFIT may be null, and then only the lot's own marketing-event flag decides.
            return lot.IS_GARRONEX_MARKETING_EVENT_GOODS ||
                (lot.PROFIT != null && (lot.PROFIT.IsMarketingEventOfTypeGoodsDay || lot.PROFIT.IsMarketingEventOfTypeSaleQuantity));
        }

        private static IEnumerable<System.Guid> CompensatedLots()
        {
            return new Caches.CompensatedDiscountCashes.CompensatedDiscountCache(MemoryCacheManager.Create()).GetCache().Select(c => c.ID_LOT_GLOBAL);
        }

        private static HashSet<long> GroupGoods(string groupName)
        {
            MemoryCacheManager cacheManager = MemoryCacheManager.Create();
            // The group is found by exact name and the first match wins; both caches are read
            // through the same cache manager.
            GOODS_GROUP group = new GoodsGroupCache(cacheManager).GetCache().FirstOrDefault(g => g.NAME == groupName);
            if (group == null)
                return new HashSet<long>();
            return new HashSet<long>(new Goods2GroupCache(cacheManager).GetCache()
                .Where(g => g.ID_GOODS_GROUP == group.ID_GOODS_GROUP).Select(g => g.ID_GOODS));
        }
    }
}
