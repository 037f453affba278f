/*
 * Wraps the defective-goods check as a warning over all invoice items; the message stays null when
 * nothing is flagged.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;

namespace ralraRex.InvoiceOut.Validation
{
    internal class GoodsDefectItemsIncludedValidationWarning : BaseValidationWarning
    {
        public GoodsDefectItemsIncludedValidationWarning(INVOICE_OUT invoice_out, SysOptionGoodsWarnDefect options)
        {
            _message = new GoodsDefectItemsIncludedCommon().GetMessage(invoice_out, options);
        }
    }
}
