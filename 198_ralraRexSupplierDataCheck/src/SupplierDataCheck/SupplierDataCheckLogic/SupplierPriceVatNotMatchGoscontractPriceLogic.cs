/*
 * Checks a line's supplier price with VAT against the prices of its goods in the referenced state
 * contract, read from the entity cache under the key of contract id and goods id. Documents
 * without a contract, and goods with no contract prices, pass without a message.
 */
using System;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class SupplierPriceVatNotMatchGoscontractPriceLogic : ISupplierDataCheckLogic
    {
        #region ISupplierDataCheckLogic Members

        /// <inheritdoc />
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        /// <inheritdoc />
        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            var document = environment as ISupplierDataCheckEnvironmentDocumentDetails;

            if (document is null)
            {
                return;
            }

            if (document.IdGosContract == Guid.Empty)
            {
                return;
            }

            var prices = cache.GetEntity<List<PriceGosContractProjection>>(Tuple.Create(document.IdGosContract, item.IdGoods));

            if (prices is null || !prices.Any())
            {
                return;
            }

            // Matching any one price exactly is enough; there is no rounding tolerance.
            if (prices.Any(projection => projection.Price == item.SupplierPriceVat))
            {
                return;
            }

            // Goods are looked up only when a message will be built.
            var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);

            // The message lists every contract price with two decimals in the current culture,
            // joined by commas: prices 10.5 and 12 become "10.50, 12.00" under a culture that uses
            // a period as the decimal separator.
            message = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_PRICE_VAT_NOT_MATCH_GOSCONTRACT_PRICE",
                item.SupplierPriceVat,
                goods.Name,
                string.Join(", ", prices.Select(projection => projection.Price.ToString("n2"))));

            summaryMessage = SysMessage.GetMessage("DATA_CONTROL_SUPPLIER_PRICE_VAT_NOT_MATCH_GOSCONTRACT_PRICE_S");
        }

        #endregion
    }
}
