using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.MarketContractCaches;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Dictionary.Client.MarketContract;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Доходность партии по действующим маркетинговым контрактам аптеки: наценка партии, бонус
    /// аптеке за продажу и обратная наценка (в процентах от цены продажи), бонус провизора
    /// (в рублях за единицу). Контракт ФД (IS_FD, "ПроАптека") даёт бонусы ProApteka, прочие
    /// контракты — бонусы по договору с производителем (EF).
    /// </summary>
    internal partial class MarketContractManager
    {
        /// <summary>Контракты, в которых участвует аптека (null — контракты не загружены).</summary>
        private readonly List<MarketContract> _contracts;

        /// <summary>Аптека (DataSyncBL.ContractorSelf); Guid.Empty — не известна.</summary>
        private readonly Guid _idContractor;

        /// <summary>
        /// Фирмы, входящие в маркетинговые соглашения с контрактом: действующие контракты аптеки.
        /// </summary>
        /// <param name="fromCache">true — контракты из кэша (загружаются при первом обращении);
        /// false — перечитать их с сервера</param>
        public MarketContractManager(bool fromCache)
        {
            if (!fromCache)
            {
                MarketContractCache.Reset();
            }
            ContractorSelf self = DataSyncBL.Instance.TryContractorSelf;
            _idContractor = self != null ? self.ID_CONTRACTOR_GLOBAL : Guid.Empty;
            _contracts = SelectMemberContracts(MarketContractCache.ActiveContracts, _idContractor);
        }

        /// <summary>
        /// Контракты, в которых участвует аптека idContractor: она в списке участников или у неё
        /// есть план по товару контракта.
        /// </summary>
        private static List<MarketContract> SelectMemberContracts(List<MarketContract> contracts, Guid idContractor)
        {
            if (contracts == null)
            {
                return null;
            }
            return contracts.Where(c => c.MembersValue.Any(m => m.IdContractorGlobal == idContractor)
                                        || c.PlanValue.Values.Any(p => p.ContainsKey(idContractor)))
                            .ToList();
        }

        /// <summary>
        /// Доходность партии stockDetail; null — партии нет или контракты не загружены (нет
        /// связи с сервером). goodsGroups — группы товара партии (категорийный бонус по ним в
        /// контрактах не задаётся).
        /// </summary>
        public PROFIT LoadMarginality(STOCK_DETAIL stockDetail, IEnumerable<long> goodsGroups)
        {
            if (stockDetail == null || _contracts == null)
            {
                return null;
            }

            PROFIT profit = new PROFIT { Margin = stockDetail.MARGIN };

            foreach (MarketContract contract in _contracts.OrderBy(c => c.Priority))
            {
                MarketContractGoods goods = contract.GoodsValue.FirstOrDefault(g => g.IdGoodsGlobal == stockDetail.ID_GOODS_GLOBAL);
                if (goods == null)
                {
                    continue;
                }

                decimal saleBonus = SaleBonusPercent(contract, goods, stockDetail);
                decimal provisorBonus = ProvisorBonusRub(contract, goods, stockDetail);
                if (contract.IsFd)
                {
                    profit.BonusMarginProApteka += saleBonus;
                    profit.BonusProvisorProAptekaSaleQuantity += provisorBonus;
                }
                else
                {
                    profit.BonusMarginEF += saleBonus;
                    profit.BonusProvisorEF += provisorBonus;
                }
                profit.BackMargin += BackMarginPercent(contract, goods, stockDetail);
            }

            return profit;
        }

        /// <summary>
        /// Бонус аптеке за продажу, % от цены продажи: план аптеки по товару (Продажи - Бонус
        /// аптеке), а без него — бонус товара контракта; в рублях — пересчёт от цены.
        /// </summary>
        private decimal SaleBonusPercent(MarketContract contract, MarketContractGoods goods, STOCK_DETAIL stockDetail)
        {
            decimal bonus = PlanValue(contract, goods.IdGoodsGlobal, PlanParameter.SaleBonus);
            if (bonus == 0m)
            {
                bonus = goods.SaleBonus;
            }
            return contract.SaleBonusUnitValue == BonusUnit.Pct ? bonus : PercentOfPrice(bonus, stockDetail);
        }

        /// <summary>
        /// Бонус провизора, руб. за единицу (Продажи - Бонус провизору по плану аптеки): процент
        /// берётся от цены продажи, рубли и баллы — как есть.
        /// </summary>
        private decimal ProvisorBonusRub(MarketContract contract, MarketContractGoods goods, STOCK_DETAIL stockDetail)
        {
            decimal bonus = PlanValue(contract, goods.IdGoodsGlobal, PlanParameter.SaleProvisorBonus);
            return contract.ProvisorBonusUnitValue == ProvisorBonusUnit.Pct
                ? Math.Round(stockDetail.LOT_PRICE_VAT * bonus / 100m, 2)
                : bonus;
        }

        /// <summary>
        /// Обратная наценка товара контракта, % от цены продажи, по способу расчёта контракта:
        /// % от СИП-цены, фиксированная сумма за единицу, % от цены поставщика с НДС или без.
        /// </summary>
        private static decimal BackMarginPercent(MarketContract contract, MarketContractGoods goods, STOCK_DETAIL stockDetail)
        {
            if (goods.BackMargin == 0m)
            {
                return 0m;
            }
            decimal rub;
            switch (contract.BackMarginCalcValue)
            {
                case BackMarginCalcType.PercFromFixedSipPrice:
                    rub = goods.SipPrice * goods.BackMargin / 100m;
                    break;
                case BackMarginCalcType.FixedPrice:
                    rub = goods.BackMargin;
                    break;
                case BackMarginCalcType.PercentFromSupPriceWithVAT:
                    rub = stockDetail.PRICE_SUP * (100m + stockDetail.VAT_SUP) / 100m * goods.BackMargin / 100m;
                    break;
                default:
                    rub = stockDetail.PRICE_SUP * goods.BackMargin / 100m;
                    break;
            }
            return PercentOfPrice(rub, stockDetail);
        }

        /// <summary>Значение плана аптеки по товару (0 — не задано).</summary>
        private decimal PlanValue(MarketContract contract, Guid idGoodsGlobal, PlanParameter parameter)
        {
            object value = contract[idGoodsGlobal, _idContractor, parameter];
            return value is decimal ? (decimal)value : 0m;
        }

        /// <summary>Сумма за единицу в процентах от цены продажи партии (цены нет — 0).</summary>
        private static decimal PercentOfPrice(decimal rub, STOCK_DETAIL stockDetail)
        {
            return stockDetail.LOT_PRICE_VAT > 0m ? Math.Round(rub * 100m / stockDetail.LOT_PRICE_VAT, 2) : 0m;
        }
    }
}
