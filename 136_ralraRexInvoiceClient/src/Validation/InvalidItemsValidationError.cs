using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidItemsValidationError : BaseValidationError
    {
        public InvalidItemsValidationError(INVOICE invoice)
        {
            // Если в документе в табличной части Товары нет ни одной строки, то выводим сообщение об ошибке

            if (invoice.Items == null || invoice.Items.Count == 0)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_ITEMS_VALIDATION");
            }
        }
    }
}
