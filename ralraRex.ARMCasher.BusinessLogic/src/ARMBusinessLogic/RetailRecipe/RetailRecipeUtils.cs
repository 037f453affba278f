using System.Linq;
using ralraRex.ARMBusinessLogic.Caches.GoodsGroupsCaches;
using ralraRex.ARMCacheManager;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.ARMBusinessLogic.RetailRecipe
{
    /// <summary>
    /// Правила отпуска по рецептам.
    /// </summary>
    public static class RetailRecipeUtils
    {
        /// <summary>Группа товаров, отпускаемых по льготе бесплатно.</summary>
        public const string NeedFreeForLgotaGroupName = "Бесплатный отпуск по льготе";

        /// <summary>
        /// Товар idGoods из группы "Бесплатный отпуск по льготе" (его остаток нужен для льготников).
        /// </summary>
        public static bool IsNeedFreeForLgota(long idGoods)
        {
            MemoryCacheManager cacheManager = MemoryCacheManager.Create();
            GOODS_GROUP group = new GoodsGroupCache(cacheManager).GetCache()
                .FirstOrDefault(g => g.NAME == NeedFreeForLgotaGroupName);
            if (group == null)
                return false;
            return new Goods2GroupCache(cacheManager).GetCache()
                .Any(g => g.ID_GOODS == idGoods && g.ID_GOODS_GROUP == group.ID_GOODS_GROUP);
        }
    }
}
