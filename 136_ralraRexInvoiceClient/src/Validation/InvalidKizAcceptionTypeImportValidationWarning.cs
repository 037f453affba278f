/*
 * Warns on import when the invoice's KIZ acceptance type differs from the one stored on its
 * supplier contractor. No warning is raised when the invoice has no value or the supplier cannot
 * be loaded.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    public class InvalidKizAcceptionTypeImportValidationWarning : BaseValidationWarning
    {
        public InvalidKizAcceptionTypeImportValidationWarning(INVOICE invoice)
        {
            var invKizAcceptionType = invoice.KIZ_ACCEPTION_TYPE;
            if (invKizAcceptionType == null) { return; }

            // The result is cast with as, so any non-CONTRACTOR result also counts as not found
            // and ends the check silently.
            var supplier = new CONTRACTOR_BL().Load(invoice.ID_CONTRACTOR_SUPPLIER) as CONTRACTOR;
            if (supplier == null) { return; }

            var supKizAcceptionType = supplier.KIZ_ACCEPTION_TYPE;

            if (supKizAcceptionType != invKizAcceptionType)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_KIZ_ACCEPTION_TYPE_IMPORT_VALIDATION");
            }
        }
    }
}
