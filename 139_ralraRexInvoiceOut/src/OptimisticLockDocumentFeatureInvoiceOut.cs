/*
 * Gives the optimistic-lock feature the current timestamp of an outgoing invoice, looked up by its
 * global id.
 */
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.InvoiceOut
{
    internal class OptimisticLockDocumentFeatureInvoiceOut : ralraRex.CommonEx.Base.ObjectController.OptimisticLockDocumentFeature
    {
        public override long LoadTimestamp(object editObject)
        {
            // Any object other than INVOICE_OUT makes this cast throw InvalidCastException.
            INVOICE_OUT invoiceOut = (INVOICE_OUT)editObject;
            return ralraRex.CommonEx.Base.ObjectController.OptimisticLockDocumentFeature.GetTimestamp(invoiceOut.ID_INVOICE_OUT_GLOBAL);
        }

    }
}
