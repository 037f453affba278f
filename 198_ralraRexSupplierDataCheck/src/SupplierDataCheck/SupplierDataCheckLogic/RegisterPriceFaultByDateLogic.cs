/*
 * For incoming invoices of goods marked Important, confirms that the line's register price, once
 * found among the known prices, is valid on the document date. Results go into the
 * SupplierDataCheckMessages passed in by the base class rather than into out parameters.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    /// <inheritdoc />
    internal class RegisterPriceFaultByDateLogic : BaseSupplierDataCheckLogic
    {
        #region BaseSupplierDataCheckLogic Members

        /// <inheritdoc />
        public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, SupplierDataCheckMessages checkMessages, IEntityCache cache)
        {
            if (environment.Source != SupplierDataCheckSource.Invoice)
            {
                return;
            }

            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);

            if (!goods.Important)
            {
                return;
            }

            // A new RegisterPriceCache is created on each call.
            var registerPriceCache = new RegisterPriceCache();

            var registerPrices = registerPriceCache.GetPrices(item.IdGoods, true);

            var currentPrice = registerPrices
                .FirstOrDefault(x => x.Price == item.RegisterPrice);

            // A price that is absent from the list or equal to zero is not reported here; only a
            // known, non-zero price that ExistsPrice rejects for the document date produces a
            // message.
            if (currentPrice != null && currentPrice.Price != 0)
            {
                bool exists = registerPriceCache.ExistsPrice(environment.DocumentDate, item.IdGoods, currentPrice.Price);

                if (exists == false)
                {
                    checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_REGISTER_PRICE_FAULT_BY_DATE");
                    checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_REGISTER_PRICE_FAULT_BY_DATE_S");
                }
            }
        }

        #endregion
    }
}
