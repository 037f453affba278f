/*
 * Lot source for e-shop reservations. It calls a stored procedure with the bid's price list, the
 * line's goods and price, the below-supplier-price flag and an XML list of stores. It then tags
 * each returned row with the line's goods and item ids. Quantity splitting and buffering come from
 * the base class.
 */
using Dapper;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ralraRex.WholesaleBid.Data
{
    public class EShopLotSelectionPolicy : BaseLotSelectionPolicy, ILotSelectionPolicy
    {
        private const string GetLotsQuery = @"USP_ESHOP_GET_LOT_FOR_RESERVE";

        public EShopLotSelectionPolicy(
            bool isLotBuffering,
            IConnectionStringProvider connectionStringProvider = null) : base(isLotBuffering, connectionStringProvider)
        {
        }

        protected override IEnumerable<SelectedLot> GetEnumerable(
            IDbConnection connection,
            WHOLESALE_BID bid,
            WHOLESALE_BID_ITEM item,
            IEnumerable<Guid> stores,
            bool isAllowSelectionLessThanSupplierPrice)
        {
            var storesFilter = GetStoresFilter(stores);

            // The tagging Select is lazy, so it runs as the base class enumerates the rows; the
            // procedure gets a 350-second command timeout.
            return connection.Query<SelectedLot>(
              GetLotsQuery,
              new
              {
                  @ID_P_LIST = bid.ID_P_LIST,
                  @ID_GOODS_GLOBAL = item.ID_GOODS_GLOBAL,
                  @PRICE = item.PRICE,
                  @IS_ALLOW_SELECTION_LESS_THAN_SUPPLIER_PRICE = isAllowSelectionLessThanSupplierPrice,
                  @ID_STORES_XML = storesFilter
              },
              commandType: CommandType.StoredProcedure,
              commandTimeout: 350)
              .Select(lot =>
              {
                  lot.IdGoodsGlobal = item.ID_GOODS_GLOBAL;
                  lot.IdItem = item.ID_WHOLESALE_BID_ITEM;
                  return lot;
              });
        }

        /// <summary>
        /// Builds one STORE element holding an ID_STORE_GLOBAL element for each guid, so an empty
        /// sequence yields an empty STORE element; stores must be non-null because it is enumerated
        /// directly.
        /// </summary>
        private string GetStoresFilter(IEnumerable<Guid> stores)
        {
            var builder = new StringBuilder();

            builder.Append("<XML><STORE>");
            foreach (var storeGuid in stores)
            {
                builder.AppendFormat("<ID_STORE_GLOBAL>{0}</ID_STORE_GLOBAL>", storeGuid);
            }
            builder.Append("</STORE></XML>");

            return builder.ToString();
        }
    }
}
