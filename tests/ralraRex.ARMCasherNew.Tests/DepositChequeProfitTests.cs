using System;
using ralraRex.ARMBusinessLogic.Caches.MarketContractCaches;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Dictionary.Client.MarketContract;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The profit a deposited cheque's line gets when it is issued (DepositChequePresenter binds
    /// MarketContractManager.LoadMarginality to each line): the pharmacy's contracts only, the
    /// federal (ProApteka) and producer (EF) bonuses apart, roubles turned into percent of the price.
    /// </summary>
    public class DepositChequeProfitTests
    {
        // No pharmacy record without a database: the manager's pharmacy is Guid.Empty.
        private static readonly Guid Pharmacy = Guid.Empty;

        private static MarketContract Contract(Guid goods, bool isFd, Guid member)
        {
            var contract = new MarketContract { IsFd = isFd };
            contract.MembersValue.Add(new MarketContractMember { IdContractorGlobal = member });
            contract.GoodsValue.Add(new MarketContractGoods { IdGoodsGlobal = goods });
            return contract;
        }

        [Fact]
        public void LineProfitTakesThePharmacysContractBonuses()
        {
            Guid goods = Guid.NewGuid();
            MarketContract fd = Contract(goods, true, Pharmacy);
            fd.SaleBonusUnitValue = BonusUnit.Rub;
            fd.GoodsValue[0].SaleBonus = 10m;                              // 10 rub of 200 = 5 %
            fd.ProvisorBonusUnitValue = ProvisorBonusUnit.Pct;
            fd[goods, Pharmacy, PlanParameter.SaleProvisorBonus] = 3m;    // 3 % of 200 = 6 rub
            MarketContract ef = Contract(goods, false, Pharmacy);
            ef.SaleBonusUnitValue = BonusUnit.Pct;
            ef.GoodsValue[0].SaleBonus = 1m;
            ef[goods, Pharmacy, PlanParameter.SaleBonus] = 2m;            // the pharmacy's plan wins
            ef.BackMarginCalcValue = BackMarginCalcType.FixedPrice;
            ef.GoodsValue[0].BackMargin = 4m;                              // 4 rub of 200 = 2 %
            MarketContract other = Contract(goods, false, Guid.NewGuid());
            other.SaleBonusUnitValue = BonusUnit.Pct;
            other.GoodsValue[0].SaleBonus = 50m;
            MarketContractCache.Set(new[] { fd, ef, other });
            try
            {
                var manager = new MarketContractManager(true);
                var lot = new STOCK_DETAIL { ID_GOODS_GLOBAL = goods, LOT_PRICE_VAT = 200m, MARGIN = 25m };
                PROFIT profit = manager.LoadMarginality(lot, new long[0]);

                Assert.Equal(5m, profit.BonusMarginProApteka);
                Assert.Equal(2m, profit.BonusMarginEF);
                Assert.Equal(2m, profit.BackMargin);
                Assert.Equal(6m, profit.BonusProvisor);
                Assert.Equal(29m, profit.GetMarginalitySummary(5m));
                // goods in no contract: the lot's own margin only
                PROFIT plain = manager.LoadMarginality(new STOCK_DETAIL { ID_GOODS_GLOBAL = Guid.NewGuid(), LOT_PRICE_VAT = 100m, MARGIN = 20m }, new long[0]);
                Assert.Equal(20m, plain.GetMarginalitySummary(0m));
                Assert.Null(manager.LoadMarginality(null, new long[0]));
            }
            finally
            {
                MarketContractCache.Set(null);
            }
        }
    }
}
