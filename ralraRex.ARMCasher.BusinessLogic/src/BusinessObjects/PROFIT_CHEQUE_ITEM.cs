/*
 * Keeps the profitability snapshot of one cheque item. The constructor copies the bonus values out
 * of a PROFIT object, so the stored decimals stay as they were at the time of sale. GoodsType maps
 * the nullable GOODS_TYPE column onto the enum. GetSkipProfit uses SKIP_PROFIT to work out missed
 * profit unless a recommended lot already sits in the cheque.
 */
using System;
using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Доходность позиции чека (таблица CHEQUE_ITEM_PROFIT): значения бонусов партии на момент
    /// продажи и вид товара. PROFIT — доходность партии, из которой они взяты.
    /// </summary>
    public class PROFIT_CHEQUE_ITEM
    {
        /// <summary>
        /// Leaves every value at its default: the bonuses are 0 and GOODS_TYPE is null, so
        /// GoodsType reads Undefined.
        /// </summary>
        public PROFIT_CHEQUE_ITEM()
        {
        }

        public PROFIT_CHEQUE_ITEM(Guid idChequeItemGlobal, PROFIT profit)
        {
            ID_CHEQUE_ITEM_GLOBAL = idChequeItemGlobal;
            PROFIT = profit;
            // With a null profit, only the id and the null reference are stored, and all bonus
            // fields stay 0.
            if (profit != null)
            {
                BONUS_MARGIN = profit.BonusMarginProApteka;
                BONUS_MARGIN_EF = profit.BonusMarginEF;
                BONUS_CATEGORICAL_GROUP = profit.BonusCategoricalGroup;
                BONUS_PROVISOR_GOODS_DAY = profit.BonusProvisorProAptekaGoodsDay;
                BONUS_PROVISOR_SALE_QUANTITY = profit.BonusProvisorProAptekaSaleQuantity;
                BONUS_PROVISOR_EF = profit.BonusProvisorEF;
                BONUS_ADD_CONTINGENT = profit.BonusAddContingent;
                BONUS_ADD_CONTINGENT_PLUS = profit.BonusAddContingentPlus;
                BONUS_ADD_SALE_INTERNET_ORDER = profit.BonusAddSaleInternetOrder;
                MARGIN_BACK = profit.BackMargin;
                SKIP_PROFIT = profit.SkipProfit;
            }
            // This goes through the GoodsType setter, so GOODS_TYPE becomes the number of NotSet,
            // or null if NotSet equals Undefined.
            GoodsType = EGoodsType.NotSet;
        }

        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        public PROFIT PROFIT { get; set; }

        public decimal BONUS_MARGIN { get; set; }

        public decimal BONUS_MARGIN_EF { get; set; }

        public decimal BONUS_CATEGORICAL_GROUP { get; set; }

        public decimal BONUS_PROVISOR_GOODS_DAY { get; set; }

        public decimal BONUS_PROVISOR_SALE_QUANTITY { get; set; }

        public decimal BONUS_PROVISOR_EF { get; set; }

        public decimal BONUS_ADD_CONTINGENT { get; set; }

        public decimal BONUS_ADD_CONTINGENT_PLUS { get; set; }

        public decimal BONUS_ADD_SALE_INTERNET_ORDER { get; set; }

        public decimal MARGIN_BACK { get; set; }

        public decimal SKIP_PROFIT { get; set; }

        /// <summary>Вид товара числом (null — не задан).</summary>
        public int? GOODS_TYPE { get; set; }

        /// <summary>
        /// A null column reads as Undefined, and writing Undefined stores null, so Undefined is
        /// never kept as a number.
        /// </summary>
        public EGoodsType GoodsType
        {
            get { return GOODS_TYPE.HasValue ? (EGoodsType)GOODS_TYPE.Value : EGoodsType.Undefined; }
            set { GOODS_TYPE = value == EGoodsType.Undefined ? (int?)null : (int)value; }
        }

        /// <summary>
        /// Упущенная доходность позиции item по рекомендации promotion: у позиции с
        /// рекомендованными заменами или дополнениями, которые не попали в чек, — упущенная
        /// доходность за единицу на количество quantity.
        /// </summary>
        public decimal GetSkipProfit(CHEQUE_ITEM item, Promotion promotion, decimal quantity)
        {
            // A missing item, a missing promotion or a promotion whose Exists is false gives zero.
            if (item == null || promotion == null || !promotion.Exists)
                return 0m;
            CHEQUE cheque = item.Cheque;
            // Checks whether any recommended lot (StockDetail.ID_LOT_GLOBAL) is already among the
            // cheque's items. Recommendations without a StockDetail are ignored, and an item with
            // no cheque counts as nothing sold.
            bool recommendedSold = cheque != null && promotion.Promotions.Exists(p =>
                p.StockDetail != null && cheque.CHEQUE_ITEMS.Exists(ci => ci.ID_LOT_GLOBAL == p.StockDetail.ID_LOT_GLOBAL));
            // Otherwise the result is the per-unit SKIP_PROFIT times quantity, rounded to 2 places
            // with Math.Round's default banker's rounding. For example, 1.235 × 2 gives 2.47, and
            // 0.125 × 1 gives 0.12.
            return recommendedSold ? 0m : Math.Round(SKIP_PROFIT * quantity, 2);
        }
    }
}
