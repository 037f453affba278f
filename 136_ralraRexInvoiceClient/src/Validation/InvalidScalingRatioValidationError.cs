/*
 * Summary error for an item without a scaling ratio, meaning ID_SCALING_RATIO is 0.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidScalingRatioValidationError : BaseSummaryValidationError
    {
        public InvalidScalingRatioValidationError(INVOICE_ITEM item)
        {
            // Only the exact value 0 is treated as missing.
            if (item.ID_SCALING_RATIO == 0)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_SCALING_RATIO_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_SCALING_RATIO_VALIDATION_S");
            }
        }
    }
}
