/*
 * Error when the invoice has no supplier contractor, meaning the id is 0.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidSupplierValidationError : BaseValidationError
    {
        public InvalidSupplierValidationError(INVOICE invoice)
        {
            // Only exactly 0 is treated as missing.
            if (invoice.ID_CONTRACTOR_SUPPLIER == 0)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_SUPPLIER_VALIDATION");
            }
        }
    }
}
