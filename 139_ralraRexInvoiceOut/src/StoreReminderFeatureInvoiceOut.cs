/*
 * Adapts the store-reminder feature to outgoing invoices: it supplies document type 21 and the
 * mnemocode INVOICE_OUT, and reads or writes the store through INVOICE_OUT.ID_STORE, ignoring the
 * store-type check mode.
 */
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.InvoiceOut
{
    internal class StoreReminderFeatureInvoiceOut : StoreReminderFeature
    {
        protected override int DocumentTypeId
        {
            get { return 21; }
        }

        protected override string Mnemocode
        {
            get { return "INVOICE_OUT"; }
        }

        protected override long GetStore(object editObject, int storeTypeCheckMode)
        {
            return ((INVOICE_OUT)editObject).ID_STORE;
        }
        
        protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
        {
            ((INVOICE_OUT)editObject).ID_STORE = idStore;
        }
    }
}
