using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Партии для льготного рецепта серии seriaNumber: только партии госконтрактов рецепта на
    /// сегодня (LgotaRecipeManager.GetGosContractGoods) — иные не пропустит проверка чека
    /// (InvalidChequeItemGosContractValidationError); idStore 0 — партии всех складов. Список
    /// госконтрактов рецепта кэшируется в cacheManager.
    /// </summary>
    public class StockDetailByLgotaSerialNumberFilter
    {
        private readonly string _seriaNumber;
        private readonly long _idStore;
        private readonly ICacheManager _cacheManager;

        public StockDetailByLgotaSerialNumberFilter(string seriaNumber, long idStore, ICacheManager cacheManager)
        {
            _seriaNumber = seriaNumber;
            _idStore = idStore;
            _cacheManager = cacheManager;
        }

        public void ApplyFilter(ref IEnumerable<STOCK_DETAIL> lots)
        {
            if (lots == null || string.IsNullOrEmpty(_seriaNumber))
                return;

            List<Guid> gosContractGoods = GetGosContractGoods();
            lots = lots.Where(lot => (_idStore == 0 || lot.ID_STORE == _idStore)
                                     && gosContractGoods.Contains(lot.LOT_GOS_CONTRACT_GOODS))
                       .ToList();
        }

        private List<Guid> GetGosContractGoods()
        {
            DateTime saleDate = DateTime.Today;
            string key = "LgotaGosContractGoods|" + _seriaNumber + "|" + saleDate.ToString("yyyy-MM-dd");
            List<Guid> goods;
            if (!_cacheManager.TryGetValue(key, out goods))
            {
                goods = LgotaRecipeManager.GetGosContractGoods(_seriaNumber, saleDate) ?? new List<Guid>();
                _cacheManager.Set(key, goods);
            }
            return goods;
        }
    }
}
