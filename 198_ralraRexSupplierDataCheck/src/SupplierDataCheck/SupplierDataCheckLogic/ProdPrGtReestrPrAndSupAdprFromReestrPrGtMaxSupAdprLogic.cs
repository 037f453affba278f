/*
 * For important goods, picks the configured scales whose price band holds the item's
 * package-scaled producer price and, of those, uses the one with the lowest allowed supplier
 * markup. It reports a zero register price on its own, or else a producer price above the register
 * price together with a supplier markup over the register price that exceeds that scale's limit.
 * InitParameters must run before InnerCheck, because InnerCheck reads the stored parameter; a
 * parameter of any other type makes the check do nothing.
 */
using System;

using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprLogic : BaseSupplierDataCheckLogic {
        /// <summary>
        /// Set by InitParameters and read in InnerCheck as the price-band parameter.
        /// </summary>
        private ISupplierDataCheckParameter _parameters;

        public override void InitParameters(ISupplierDataCheckParameter parameters) {
            if (parameters == null) {
                throw new ArgumentNullException("parameters");
            }

            _parameters = parameters;
        }

        public override void InnerCheck(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state,
            SupplierDataCheckMessages checkMessages, IEntityCache cache)
        {
            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            if (!goods.Important) {
                return;
            }

            // A parameter of another type, or none stored yet, gives null here and the check is
            // skipped without a message.
            var parameterPrices = _parameters as ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam;
            if (parameterPrices == null) {
                return;
            }

            decimal price = item.ProducerPrice * item.Denominator / item.Numerator;

            // Both band ends are inclusive, so a price on a shared boundary matches both adjoining
            // bands.
            var lstScales = parameterPrices.Scales.FindAll(scale => scale.LowPrice <= price && scale.HighPrice >= price);
            if (lstScales.Count == 0) {
                return;
            }

            // Ascending order puts the smallest allowed markup first, so when bands overlap the
            // strictest limit is the one applied.
            lstScales.Sort((x, y) => x.SupplierAdprice.CompareTo(y.SupplierAdprice));

            var maxScale = lstScales[0];
            // Reporting a zero register price here and returning also keeps the markup formula
            // below from dividing by zero.
            if (item.RegisterPrice == 0)
            {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_PRODPR>REESTRPR&SUPADPRFROMREESTRPR>MAXSUPADPR_REGISTER_PRICE_IS_ZERO");
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_PRODPR>REESTRPR&SUPADPRFROMREESTRPR>MAXSUPADPR_REGISTER_PRICE_IS_ZERO_S");
                return;
            }
            // The markup is taken over the register price, not the producer price, with the
            // supplier price scaled to the package as the producer price is. For example, a
            // supplier price of 110 against a register price of 100 gives (110 − 100) / 100 × 100
            // = 10%.
            decimal adpriceFromRegisterPrice = (item.SupplierPriceNoVat * item.Denominator / item.Numerator - item.RegisterPrice) / item.RegisterPrice * 100;
            // The comparison uses the package-scaled producer price, as the banding step does.
            bool existsErrors = (price > item.RegisterPrice) && (adpriceFromRegisterPrice > maxScale.SupplierAdprice);
            // The message receives the allowed markup and the computed one, in that order.
            if (existsErrors) {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_PRODPR>REESTRPR&SUPADPRFROMREESTRPR>MAXSUPADPR_REGISTER_PRICE", maxScale.SupplierAdprice, adpriceFromRegisterPrice);
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_PRODPR>REESTRPR&SUPADPRFROMREESTRPR>MAXSUPADPR_REGISTER_PRICE_S");
            }
        }
    }
}
