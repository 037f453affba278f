using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Замены для строки чека: товары тех же категорийных групп с бонусом провизору больше, чем
    /// у товара строки, кроме уже пробитых в чеке; не больше numberOfItems, по убыванию бонуса.
    /// </summary>
    public class ReplacementBl
    {
        private readonly int _numberOfItems;
        private readonly STOCK_DETAIL_BL _stockDetailBl;

        public ReplacementBl(int numberOfItems)
            : this(numberOfItems, null)
        {
        }

        /// <param name="numberOfItems">Сколько замен предлагать.</param>
        /// <param name="stockDetailBl">Источник остатков (null — новый STOCK_DETAIL_BL).</param>
        public ReplacementBl(int numberOfItems, STOCK_DETAIL_BL stockDetailBl)
        {
            _numberOfItems = Math.Max(0, numberOfItems);
            _stockDetailBl = stockDetailBl ?? new STOCK_DETAIL_BL();
        }

        public List<STOCK_DETAIL> ListReplacements(STOCK_DETAIL stockDetail, IEnumerable<CHEQUE_ITEM> chequeItems)
        {
            if (stockDetail == null || _numberOfItems == 0)
                return new List<STOCK_DETAIL>();
            return Select(_stockDetailBl.CategoricalGroupReplacements(stockDetail.ID_GOODS, stockDetail.MARGIN_BONUS), chequeItems);
        }

        /// <summary>
        /// Отбор замен из кандидатов: без товаров чека, по одной партии товара (с наибольшим
        /// остатком), по убыванию бонуса провизору.
        /// </summary>
        public List<STOCK_DETAIL> Select(IEnumerable<STOCK_DETAIL> candidates, IEnumerable<CHEQUE_ITEM> chequeItems)
        {
            HashSet<long> inCheque = new HashSet<long>((chequeItems ?? Enumerable.Empty<CHEQUE_ITEM>()).Select(i => i.ID_GOODS));
            return (candidates ?? Enumerable.Empty<STOCK_DETAIL>())
                .Where(s => !inCheque.Contains(s.ID_GOODS) && s.ACCESSIBLE > 0)
                .GroupBy(s => s.ID_GOODS)
                .Select(g => g.OrderByDescending(s => s.ACCESSIBLE).First())
                .OrderByDescending(s => s.MARGIN_BONUS)
                .ThenBy(s => s.GOODS_NAME)
                .Take(_numberOfItems)
                .ToList();
        }
    }
}
