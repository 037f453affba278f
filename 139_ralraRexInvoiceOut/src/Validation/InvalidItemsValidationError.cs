/*
 * Reports an invoice whose Items collection is empty; any count above zero passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut;


namespace ralraRex.InvoiceOut.Validation
{
    class InvalidItemsValidationError : BaseValidationError
    {
        public InvalidItemsValidationError(INVOICE_OUT obj)
        {
            if (obj.Items.Count == 0)
            {
                _message = "Не заполнены строки документа";
            }
        }
    }
}
