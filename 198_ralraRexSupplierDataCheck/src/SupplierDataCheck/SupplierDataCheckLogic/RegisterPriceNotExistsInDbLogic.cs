/*
 * For incoming invoices of goods marked Important, reports a non-zero register price that matches
 * none of the prices RegisterPriceCache returns for the goods. It writes into the
 * SupplierDataCheckMessages supplied by the base class.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class RegisterPriceNotExistsInDbLogic : BaseSupplierDataCheckLogic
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

            // A zero register price is skipped, so an empty price is never reported as unknown.
            if (item.RegisterPrice != 0)
            {
                var registerPriceCache = new RegisterPriceCache();

                var registerPrices = registerPriceCache.GetPrices(item.IdGoods, false);

                // Matching uses exact equality on Price, and the first equal entry is enough.
                // GetPrices is passed false here, unlike the by-date check, which passes true.
                var currentPrice = registerPrices
                                .FirstOrDefault(x => x.Price == item.RegisterPrice);
                if (currentPrice == null)
                {
                    checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_REGISTER_PRICE_NOT_EXISTS_IN_DB");
                    checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_REGISTER_PRICE_NOT_EXISTS_IN_DB_S");
                }

            }
        }

        #endregion
    }
}
