/*
 * Adapts the base reserve feature to INVOICE_OUT documents: UpdReserve copies a reserve item into
 * an INVOICE_OUT_ITEM, lifts its quantity to the document's stored lot quantity and passes it to
 * Reserver; DelReserve repeats that for each item.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.DocumentReserve;

namespace ralraRex.InvoiceOut
{
    public class DocumentReserveFeatureForInvoiceOut : DocumentReserveFeature
    {
        private readonly INVOICE_OUT_BL _mInvoiceOutBl;

        public DocumentReserveFeatureForInvoiceOut(INVOICE_OUT_BL aInvoiceOutBl)
            : base(new DocumentReserveInvoiceOut())
        {
            _mInvoiceOutBl = aInvoiceOutBl;
        }

        public decimal UpdReserve(IReserveDoc editObject, IReserveDocItem item)
        {
            // If the feature is disabled for this document, the requested quantity comes back
            // unchanged.
            if (!IsEnabled(editObject))
                return item.QUANTITY;
            var invItem = new INVOICE_OUT_ITEM
                              {
                                  QUANTITY = item.QUANTITY,
                                  ID_LOT = item.ID_LOT,
                                  ID_DOCUMENT_RESERVED = item.IdReserveDoc,
                                  REMAINS = item.ACCESSIBLE
                              };
            var qty = _mInvoiceOutBl.GetLotQuantity(editObject.IdDocGlobal, item.ID_LOT);
            // Quantity never drops below the stored lot quantity: 3 requested with 5 stored sends
            // 5.
            if (invItem.QUANTITY < qty)
                invItem.QUANTITY = qty;
            return Reserver.UpdReserve(editObject.IdDocGlobal, invItem, Ts);
        }

        public void DelReserve(IReserveDoc editObject, List<IReserveDocItem> items)
        {
            foreach (var item in items)
                    UpdReserve(editObject, item);
        }
    }
}
