/*
 * Warns when an item's sale price is exactly zero; any other value, including a negative one,
 * leaves the message unset.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InvoiceOut.Validation
{
    class RetailPriceIsZeroValidationWarning : BaseValidationWarning
    {
        public RetailPriceIsZeroValidationWarning(INVOICE_OUT_ITEM item)
        {
            if (item.PRICE_SAL == 0)
            {
                _message = "Розничная цена равна нулю";
            }
        }
    }
}
