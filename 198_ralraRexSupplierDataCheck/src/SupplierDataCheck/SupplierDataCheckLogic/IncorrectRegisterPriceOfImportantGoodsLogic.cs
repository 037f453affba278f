/*
 * Compares each line's register price with the price history held in the entity cache for that
 * goods, and reports when they differ. This applies only to goods flagged IsZnvls. Unlike the
 * license checks, it does not filter on document source; it only needs document details.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class IncorrectRegisterPriceOfImportantGoodsLogic : ISupplierDataCheckLogic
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

            var documentDetails = environment as ISupplierDataCheckEnvironmentDocumentDetails;

            if (documentDetails is null)
            {
                return;
            }

            var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);

            if (!goods.IsZnvls)
            {
                return;
            }

            // Picks the price in force on the original document's day: it orders entries newest
            // first and takes the first whose day is not after the document's day. With entries on
            // days 1 and 10 and a document on day 5, this selects the day-1 entry.
            var priceHistory = cache.GetEntity<List<GoodsRegisterPriceProjection>>(item.IdGoods)
                .OrderByDescending(projection => projection.Date)
                .FirstOrDefault(projection => documentDetails.OriginalDocumentDate.Date >= projection.Date.Date);

            // If no entry falls on or before that day, nothing is reported.
            if (priceHistory != null)
            {
                // Equality is exact, with no rounding tolerance.
                if (priceHistory.Price != item.RegisterPrice)
                {
                    message = SysMessage.GetMessage("DATA_CONTROL_INCORRECT_REGISTER_PRICE_OF_IMPORTANT_GOODS",
                        item.RegisterPrice,
                        goods.Name,
                        priceHistory.Price,
                        documentDetails.OriginalDocumentDate.Date);

                    summaryMessage = SysMessage.GetMessage("DATA_CONTROL_INCORRECT_REGISTER_PRICE_OF_IMPORTANT_GOODS_S");
                }
            }
        }

        #endregion
    }
}
