/*
 * Validation error that sets its message only when the bill has no lines; one or more items pass.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class InvalidItemsValidationError : BaseValidationError
    {
        public InvalidItemsValidationError(BILL obj)
        {
            if (obj.Items.Count == 0)
                _message = "Не заполнены строки документа";
        }
    }
}
