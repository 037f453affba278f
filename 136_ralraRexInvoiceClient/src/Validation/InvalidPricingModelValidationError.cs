/*
 * Error when the invoice has no pricing model, meaning the id is 0.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidPricingModelValidationError : BaseValidationError
    {
        public InvalidPricingModelValidationError(INVOICE invoice)
        {
            // Only 0 counts as missing; any other id passes here.
            if (invoice.ID_PRICING_PRICING_MODEL == 0)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_PRICING_MODEL_VALIDATION");
            }
        }
    }
}
