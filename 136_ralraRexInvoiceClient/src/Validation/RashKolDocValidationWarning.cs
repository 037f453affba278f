/*
 * Document-level warning raised when any item's actual quantity differs from its document
 * quantity.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class RashKolDocValidationWarning : BaseValidationWarning
    {
        public RashKolDocValidationWarning(INVOICE invoice)
        {
            // Any difference counts, higher or lower: FACT_QTY 3 against QUANTITY 5 warns, as does
            // 6 against 5.
            bool retVal = invoice.Items.AsParallel().Any(a => a.FACT_QTY != a.QUANTITY);

            if (retVal)
            {
                _message = SysMessage.GetMessage("INVOICE_RASHKOL_DOC_VALIDATION");
            }
        }
    }
}
