/*
 * Wraps the defective-goods check as an error; with an item it checks only that item and gets the
 * short message, otherwise it lists the whole invoice.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;

namespace ralraRex.InvoiceOut.Validation
{
    internal class GoodsDefectItemsIncludedValidationError : BaseValidationError
    {
        public GoodsDefectItemsIncludedValidationError(INVOICE_OUT invoice_out, SysOptionGoodsWarnDefect options, bool skipAtMessageWindow, INVOICE_OUT_ITEM item = null)
        {
            _message = new GoodsDefectItemsIncludedCommon().GetMessage(invoice_out, options, item);
        }
    }
}
