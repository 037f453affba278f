/*
 * Warns when barcode control is enabled and at least one item has not been marked as controlled.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData;

namespace ralraRex.Invoice.Client.Validation
{
    internal class IsControlledValidationWarning : BaseValidationWarning
    {
        public IsControlledValidationWarning(INVOICE invoice)
        {
            var retVal = SysOption.GetValue("INVOICE_CONTROL_BY_BARCODE");

            // Only the exact string "1" turns the check on; any other value, null included, skips
            // it.
            if (retVal != "1") { return; }

            if (invoice.Items.Any(x => !x.IS_CONTROLLED))
            {
                _message = SysMessage.GetMessage("INVOICE_IS_CONTROLLED_VALIDATION");
            }
        }
    }
}
