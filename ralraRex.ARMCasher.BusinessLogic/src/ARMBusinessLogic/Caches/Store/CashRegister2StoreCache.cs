/*
 * Caches which stores each cash register may use, with the store name joined in, and filters that
 * list by register on request.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.ARMBusinessLogic.Caches.Store
{
    /// <summary>Склады касс аптеки (CASH_REGISTER_2_STORE с названиями складов).</summary>
    public class CashRegister2StoreCache : LocalCache<List<CASH_REGISTER_2_STORE>>
    {
        public CashRegister2StoreCache(ICacheManager cacheManager)
            : base(cacheManager)
        {
        }

        protected override string CacheKey => "CashRegister2StoreCache";

        protected override List<CASH_REGISTER_2_STORE> Load()
        {
            return LocalDb.Query<CASH_REGISTER_2_STORE>(
                "SELECT c2s.ID_CASH_REGISTER_2_STORE, c2s.ID_CASH_REGISTER, c2s.ID_STORE, s.NAME AS STORE_NAME, ISNULL(c2s.ONLY_VIEW, 0) AS ONLY_VIEW " +
                "FROM CASH_REGISTER_2_STORE c2s JOIN STORE s ON s.ID_STORE = c2s.ID_STORE ORDER BY s.NAME");
        }

        /// <summary>Склады кассы idCashRegister.</summary>
        public IEnumerable<CASH_REGISTER_2_STORE> GetCacheByCashRegister(long idCashRegister)
        {
            // Filters the cached list on each call and returns a new list that keeps the name
            // order; an unknown register gives an empty list.
            return GetCache().Where(c => c.ID_CASH_REGISTER == idCashRegister).ToList();
        }
    }
}
