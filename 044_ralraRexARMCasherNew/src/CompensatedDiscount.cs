using System.Linq;
using System.Runtime.Caching;

using ralraRex.ARMBusinessLogic.Caches.CompensatedDiscountCashes;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Компенсируемые скидки производителей («база ПРО»: их присылает партнёр ПроАптека): окно
    /// скидок (Ctrl+S) и вкладка в окне партий показываются, когда аптека работает в ПроАптеке
    /// (AptekaInProapteka) и в базе кассы есть такие скидки.
    /// </summary>
    public static class CompensatedDiscount
    {
        public static bool CanShow()
        {
            if (!AppConfigurator.AptekaInProapteka)
                return false;
            var cache = new CompensatedDiscountCache(new MemoryCacheManager(MemoryCache.Default)).GetCache();
            return cache != null && cache.Any();
        }
    }
}
