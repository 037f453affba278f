using System;
using System.Linq;
using ralraRex.ARMCacheManager.Interfaces;

namespace ralraRex.ARMBusinessLogic.Caches.ContractorGroupsCaches
{
    /// <summary>Атрибуты аптеки (контрагента "своя организация"), влияющие на работу кассы.</summary>
    public class CONTRACTOR_ATTRIBUTES
    {
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }

        /// <summary>
        /// Как сообщать об упущенной выгоде: 1 — о любой положительной, иначе — от одного балла.
        /// </summary>
        public int SKIP_PROFIT_CHECK_TYPE { get; set; }
    }

    /// <summary>Атрибуты аптеки (CONTRACTOR_ATTRIBUTES своей организации).</summary>
    public class ContractorAttributesCache : LocalCache<CONTRACTOR_ATTRIBUTES>
    {
        public ContractorAttributesCache(ICacheManager cacheManager)
            : base(cacheManager)
        {
        }

        protected override string CacheKey => "ContractorAttributesCache";

        protected override CONTRACTOR_ATTRIBUTES Load()
        {
            return LocalDb.Query<CONTRACTOR_ATTRIBUTES>(
                "SELECT TOP 1 ca.ID_CONTRACTOR_GLOBAL, ISNULL(ca.SKIP_PROFIT_CHECK_TYPE, 0) AS SKIP_PROFIT_CHECK_TYPE " +
                "FROM CONTRACTOR_ATTRIBUTES ca JOIN CONTRACTOR c ON c.ID_CONTRACTOR_GLOBAL = ca.ID_CONTRACTOR_GLOBAL " +
                "WHERE dbo.is_contractor_self(c.ID_CONTRACTOR) = 1").FirstOrDefault() ?? new CONTRACTOR_ATTRIBUTES();
        }
    }
}
