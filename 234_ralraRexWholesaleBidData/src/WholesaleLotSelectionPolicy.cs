/*
 * Lot source for wholesale bids, built as SQL text at run time. It returns lots from the bid's
 * price list for the line's goods, only in stores linked to that price list, only with a
 * one-to-one scaling ratio, and only with stock left. With reserves in use, the available quantity
 * is the lot's remainder minus every reserved quantity for that lot. Rows are ordered by price
 * with VAT descending, then earliest best-before, then smallest available quantity, and the base
 * class takes from them in that order.
 */
using Dapper;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ralraRex.WholesaleBid.Data
{
    public class WholesaleLotSelectionPolicy : BaseLotSelectionPolicy, ILotSelectionPolicy
    {
        /// <summary>
        /// Decides whether reserved quantity is subtracted, both in the selected Quantity and in
        /// the last sort key.
        /// </summary>
        private readonly bool _useReserve;

        /// <summary>
        /// The form the bid actions (240) create for InvoiceOutMaker: stock held by other documents'
        /// reserves is not offered, and one instance remembers what earlier lines of the batch took
        /// (nothing is written until the whole batch is done), on the process-wide connection.
        /// </summary>
        public WholesaleLotSelectionPolicy()
            : this(true, true, null)
        {
        }

        public WholesaleLotSelectionPolicy(bool useReserve, bool isLotBuffering, IConnectionStringProvider connectionStringProvider)
        : base(isLotBuffering, connectionStringProvider)
        {
            _useReserve = useReserve;
        }

        protected override IEnumerable<SelectedLot> GetEnumerable(
            IDbConnection connection,
            WHOLESALE_BID bid,
            WHOLESALE_BID_ITEM item,
            IEnumerable<Guid> stores,
            bool isAllowSelectionLessThanSupplierPrice)
        {
            // With reserves on, Quantity can come out zero or negative when reserves reach the
            // remainder; the base class then skips that lot because it only takes positive
            // quantities.
            var queryLots = @"
select li.ID_LOT as IdLot, l.ID_LOT_GLOBAL as IdLotGlobal, l.ID_STORE as IdStore, li.PRICE_WITHOUT_VAT as PriceWithoutVat, li.PRICE_WITH_VAT as PriceWithVat, li.VAT as Vat, " + 
(_useReserve ? "(l.QUANTITY_REM - IsNull(dr.QUANTITY, 0)) as Quantity" : "l.QUANTITY_REM as Quantity");
            queryLots += @"
from dbo.P_LIST_ITEM li
    join dbo.LOT l on l.ID_LOT = li.ID_LOT
    join dbo.SERIES s on s.ID_SERIES = l.ID_SERIES
    join dbo.P_LIST_STORE ls on ls.ID_STORE = l.ID_STORE and ls.ID_P_LIST = @ID_P_LIST and ls.IS_DELETED = 0";
            if (_useReserve)
            {
            // Reserve records are summed per lot, so each lot appears
            // only once.
            queryLots += @"
    left join (select ID_LOT, Sum(QUANTITY) as QUANTITY from dbo.DOC_RESERVE group by ID_LOT) dr on dr.ID_LOT = l.ID_LOT";
            }
            // Lots without a best-before date sort as if it were far in the future, so they come
            // after dated lots at the same price.
            queryLots += @"
where 
EXISTS (SELECT TOP 1 sct.ID_SCALING_RATIO FROM dbo.SCALING_RATIO sct WHERE l.ID_SCALING_RATIO = sct.ID_SCALING_RATIO AND sct.ID_GOODS = l.ID_GOODS AND sct.DENOMINATOR = 1 AND sct.NUMERATOR = 1) 
        AND
	li.ID_GOODS_GLOBAL = @ID_GOODS_GLOBAL and li.ID_P_LIST = @ID_P_LIST
	and l.QUANTITY_REM > 0
order by 
	li.PRICE_WITH_VAT desc, 
	IsNull(s.BEST_BEFORE, Cast('2999-12-31T00:00:00' as datetime)),
";
            // The last sort key closes the ORDER BY after the trailing comma of the text above.
            queryLots += _useReserve ? "\t(l.QUANTITY_REM - IsNull(dr.QUANTITY, 0))" : "\tl.QUANTITY_REM";


            // Only the price list and goods ids are bound; each row is then tagged with the line's
            // goods and item ids.
            return connection.Query<SelectedLot>(queryLots,
                new { @ID_P_LIST = bid.ID_P_LIST, @ID_GOODS_GLOBAL = item.ID_GOODS_GLOBAL, })
                .Select(lot =>
                {
                    lot.IdGoodsGlobal = item.ID_GOODS_GLOBAL;
                    lot.IdItem = item.ID_WHOLESALE_BID_ITEM;
                    return lot;
                });
        }
    }
}
