/*
 * Item-level warning raised when the actual quantity differs from the document quantity.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class RashKolValidationWarning : BaseValidationWarning
    {
        public RashKolValidationWarning(INVOICE_ITEM item)
        {
            var factQty = item.FACT_QTY;
            var qty = item.QUANTITY;

            if (factQty != qty)
            {
                // Message arguments are the actual quantity first, then the document quantity,
                // e.g. 3 and 5.
                _message = SysMessage.GetMessage("INVOICE_RASHKOL_VALIDATION", factQty, qty);
            }
        }
    }
}
