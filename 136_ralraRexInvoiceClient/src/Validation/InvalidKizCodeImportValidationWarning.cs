/*
 * Warns on import when the invoice's KIZ code differs from the KIZ code of the own-organization
 * contractor. Comparison ignores leading and trailing whitespace. Any missing value, or a self
 * contractor that cannot be loaded, skips the check.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidKizCodeImportValidationWarning : BaseValidationWarning
    {
        public InvalidKizCodeImportValidationWarning(INVOICE invoice)
        {
            var invoiceKizCode = invoice.KIZ_CODE;

            if (invoiceKizCode == null) { return; }

            var idContractorSelf = ContractorSecurity.IdContractorSelf();
            var self = new CONTRACTOR_BL().Load(idContractorSelf) as CONTRACTOR;

            if (self == null) { return; }

            var selfKizCode = self.KIZ_CODE;

            if (selfKizCode == null) { return; }

            // Trim only, case kept: "123 " matches "123", but "ab" does not match "AB".
            if (selfKizCode.Trim() != invoiceKizCode.Trim())
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_KIZ_CODE_IMPORT_VALIDATION");
            }
        }
    }
}
