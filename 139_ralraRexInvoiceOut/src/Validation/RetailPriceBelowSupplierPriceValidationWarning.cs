/*
 * Warns when an item's sale price is strictly below its supplier price; equal prices, such as 100
 * and 100, give no message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut;

namespace ralraRex.InvoiceOut.Validation
{
    class RetailPriceBelowSupplierPriceValidationWarning : BaseValidationWarning
    {
        public RetailPriceBelowSupplierPriceValidationWarning(INVOICE_OUT_ITEM item)
        {
            if (item.PRICE_SAL < item.PRICE_SUP)
            {
                _message = "Цена продажи меньше цены покупки";
            }
        }
    }
}
