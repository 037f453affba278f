/*
 * Gives the base reserve logic the TS of an edited INVOICE_OUT as its timestamp.
 */
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.InvoiceOut
{
    public class DocumentReserveInvoiceOut : DocumentReserve
    {
        public override long GetTimestamp(object editObject)
        {
            var doc = (INVOICE_OUT)editObject;
            return doc.TS;
        }
    }
}
