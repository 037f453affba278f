/*
 * Checks, on incoming invoices, that the retail price gives at least the markup percentage
 * configured in MinPercMarkupOfOutsideOrdersParameter. InitParameters must run first: it stores
 * the parameter, and Check does nothing while no parameter of that type is stored.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class MinPercMarkupOfOutsideOrdersLogic : ISupplierDataCheckLogic
    {
        private MinPercMarkupOfOutsideOrdersParameter _parameter;

        #region ISupplierDataCheckLogic Members

        /// <inheritdoc />
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
            // Null is rejected outright, but a parameter of another type is stored as null through
            // the as cast, which disables the check without an error.
            if (parameter is null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            _parameter = parameter as MinPercMarkupOfOutsideOrdersParameter;
        }

        /// <inheritdoc />
        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            if (_parameter is null)
            {
                return;
            }

            if (environment.Source != SupplierDataCheckSource.Invoice)
            {
                return;
            }

            // A zero retail price is reported on its own, before any markup is calculated, and
            // uses one text for both detail and summary.
            if (item.RetailPriceVat == 0)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_MIN_PERC_MARKUP_OUTSIDE_ORDERS_RETAIL_PRICE_VAT_IS_ZERO");
                summaryMessage = message;

                return;
            }

            // A zero supplier price has no finite markup, so nothing is reported.
            if (item.SupplierPriceVat == 0)
            {
                return;
            }

            // Markup is relative to the supplier price: retail 120 and supplier 100 give (120 −
            // 100) / 100 × 100 = 20. With Percent 25 this is reported; with Percent 20 it passes
            // because the test is strictly less than.
            var markup = (item.RetailPriceVat - item.SupplierPriceVat) / item.SupplierPriceVat * 100;

            if (markup < _parameter.Percent)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_MIN_PERC_MARKUP_OUTSIDE_ORDERS", _parameter.Percent, markup);
                summaryMessage = SysMessage.GetMessage("DATA_CONTROL_MIN_PERC_MARKUP_OUTSIDE_ORDERS_S");
            }
        }

        #endregion
    }
}
