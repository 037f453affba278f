/*
 * Checks that the store kind matches the supplier's commission status. A store whose code contains
 * the commission marker must be used when the supplier is a committent, and must not be used
 * otherwise. An empty store code skips the check.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidStoreComittentValidationError : BaseValidationError
    {
        public InvalidStoreComittentValidationError(INVOICE invoice, bool isSupplierComittent)
        {
            var storeCode = invoice.STORE_CODE;

            if (string.IsNullOrEmpty(storeCode)) { return; }

            // ToUpper uses the current culture, so the marker is found whatever the case of the
            // store code.
            bool isPriemkaCommittent = storeCode.ToUpper().Contains("ПР_КОМИССИЯ");

            if (isSupplierComittent)
            {
                if (!isPriemkaCommittent)
                {
                    _message = SysMessage.GetMessage("INVOICE_INVALID_STORE_COMITTENT_VALIDATION_IS_SUPPLIER_COMITTENT");
                }
            }

            else
            {
                if (isPriemkaCommittent)
                {
                    _message = SysMessage.GetMessage("INVOICE_INVALID_STORE_COMITTENT_VALIDATION");
                }
            }
        }
    }

}
