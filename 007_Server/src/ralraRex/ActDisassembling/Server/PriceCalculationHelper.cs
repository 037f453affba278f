/*
 * Recalculates disassembly items when converting from a source scaling ratio to a target one, and
 * holds no state of its own. RountPriceTo loads both ratios and uses
 * ACT_DISASSEMBLING_BL2.CalcPrice for PRICE and PRICE_VAT, then truncates each to two decimals.
 * RecalcItem cuts QUANTITY_FROM down to the largest count that converts into a whole target
 * quantity, then sets PRICE_VAT. GetItems loads the item for each lot and runs RecalcItem on it.
 */
using System;
using System.Collections.Generic;

using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.Common.Params;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.Gardelia;

namespace ralraRex.ActDisassembling.Server
{
    public class PriceCalculationHelper
    {
        #region Public Methods

        public void RountPriceTo(ACT_DISASSEMBLING_ITEM item, SCALING_RATIO_BL _scalingRatioBl, ACT_DISASSEMBLING_BL2 _actDisBl)
        {
            var list = _scalingRatioBl.GetList(new ParamSet("ID_SCALING_RATIO", item.ID_SCALING_RATIO_TO));
            // Each ratio lookup must return exactly one row; otherwise the item is left unchanged.
            if (list == null || list.Count != 1)
                return;

            var listFrom = _scalingRatioBl.GetList(new ParamSet("ID_SCALING_RATIO", item.ID_SCALING_RATIO_FROM));
            if (listFrom == null || listFrom.Count != 1)
                return;

            item.PRICE = RoundDown(_actDisBl.CalcPrice(item.PRICE_FROM, (SCALING_RATIO)listFrom[0], (SCALING_RATIO)list[0]));
            item.PRICE_VAT = RoundDown(_actDisBl.CalcPrice(item.PRICE_VAT_FROM, (SCALING_RATIO)listFrom[0], (SCALING_RATIO)list[0]));
        }

        public decimal RoundDown(decimal value)
        {
            // Truncates toward zero at two decimals: 12.349 becomes 1234.9, then 1234, then 12.34,
            // and -12.349 becomes -12.34.
            return Decimal.Truncate(value * 100) / 100;
        }

        /// <summary>
        /// Пересчитывает item.QUANTITY
        /// </summary>
        /// <param name="priceVat">Цена из накладной (если 0, рассчитывается из цены исходной единицы)</param>
        public void RecalcItem(ACT_DISASSEMBLING_ITEM item, decimal priceVat, SCALING_RATIO_BL _scalingRatioBl, bool isSscc = false)
        {
            SCALING_RATIO_LITE scalingRatioFrom = _scalingRatioBl.LoadScalingRatio(item.ID_SCALING_RATIO_FROM);
            SCALING_RATIO_LITE scalingRatioTo = _scalingRatioBl.LoadScalingRatio(item.ID_SCALING_RATIO_TO);

            // The values are cleared before the ratio check, so a missing ratio leaves QUANTITY
            // and both prices at 0.
            item.QUANTITY = 0;
            item.PRICE = 0;
            item.PRICE_VAT = 0;

            if (scalingRatioFrom == null || scalingRatioTo == null)
                return;

            // SSCC items skip the search, so QUANTITY stays 0 and only PRICE_VAT is set.
            if (!isSscc)
            {
                // Steps i upward so that QUANTITY_FROM - i counts down from the full amount,
                // stopping at the first count that converts evenly. For example, with
                // QUANTITY_FROM 5, a source ratio of 1/1 and a target of 2/1, i=0 leaves residue
                // 5%2 = 1, and i=1 gives 4%2 = 0, so QUANTITY_FROM becomes 4 and QUANTITY becomes
                // 4*1*1/2/1 = 2.
                for (int i = 0; i < item.QUANTITY_FROM; i++)
                {
                    var residue = (item.QUANTITY_FROM - i) * scalingRatioTo.DENOMINATOR * scalingRatioFrom.NUMERATOR %
                              (scalingRatioTo.NUMERATOR * scalingRatioFrom.DENOMINATOR);
                    if (residue == 0)
                    {
                        item.QUANTITY_FROM -= i;
                        item.QUANTITY = item.QUANTITY_FROM * scalingRatioTo.DENOMINATOR * scalingRatioFrom.NUMERATOR /
                                        scalingRatioTo.NUMERATOR / scalingRatioFrom.DENOMINATOR;
                        break;
                    }
                    else if (i == item.QUANTITY_FROM - 1)
                    {
                        return;
                    }
                }
            }
            // A priceVat of 0 is derived from PRICE_VAT_FROM with the same formula as CalcPrice;
            // PRICE is never set here and stays 0.
            item.PRICE_VAT = (priceVat == 0) ? item.PRICE_VAT_FROM * scalingRatioFrom.DENOMINATOR / scalingRatioFrom.NUMERATOR * scalingRatioTo.NUMERATOR / scalingRatioTo.DENOMINATOR : priceVat;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Собираем список ACT_DISASSEMBLING_ITEM для новых элементов по списку запускающихся Лотов
        /// </summary>
        /// <param name="lots"> Список запускающихся лотов</param>
        public List<ACT_DISASSEMBLING_ITEM> GetItems(List<DataRowItem> lots, ACT_DISASSEMBLING_BL2 _actDisBl, SCALING_RATIO_BL _scalingRatioBl)
        {
            List<ACT_DISASSEMBLING_ITEM> items = new List<ACT_DISASSEMBLING_ITEM>();

            foreach (DataRowItem lot in lots)
            {
                // Makes one database round trip per lot, then passes 0 as priceVat so the price is
                // derived, with IS_KIZ_SSCC choosing whether the quantity search runs.
                ACT_DISASSEMBLING_ITEM item = _actDisBl.LoadItem(lot.Id);

                RecalcItem(item, 0, _scalingRatioBl, item.IS_KIZ_SSCC);

                items.Add(item);
            }
            return items;
        }

        #endregion Protected Methods
    }
}
