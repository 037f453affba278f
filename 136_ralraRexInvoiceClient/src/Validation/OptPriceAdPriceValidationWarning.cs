/*
 * Warning raised when the item reports that its opt price calculation was skipped.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class OptPriceAdPriceValidationWarning : BaseValidationWarning
    {
        public OptPriceAdPriceValidationWarning(INVOICE_ITEM item)
        {
            if (item.IsOptPriceCalculationSkipped)
            {
                _message = SysMessage.GetMessage("INVOICE_OPT_PRICE_AD_PRICE_VALIDATION");
            }
        }
    }
}
