using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    /// <summary>
    /// Summary warning raised when a drug item arrives on an invoice for a commission store.
    /// </summary>
    class InvalidGoodsKindInvoiceComissionStoreValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidGoodsKindInvoiceComissionStoreValidationWarning(INVOICE invoice, INVOICE_ITEM invoiceItem)
        {
            InvalidGoodsKindInvoiceComissionStoreValidator.GetMessage(invoice, invoiceItem, out _message, out _summaryMessage);
        }
    }

    static class InvalidGoodsKindInvoiceComissionStoreValidator
    {
        /// <summary>
        /// Both outputs stay null when the store cannot be loaded or the rule does not match;
        /// callers read null as "no warning".
        /// </summary>
        public static void GetMessage(INVOICE invoice, INVOICE_ITEM invoiceItem, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            STORE store = new STORE_BL().Load(invoice.ID_STORE) as STORE;
            if (store == null)
                return;

            // The store is matched by name, case-insensitively, so renaming a store changes
            // whether the rule applies. The goods kind must equal the exact string.
            if (store.NAME.ToLower().Contains("комиссия") && invoiceItem.GOODS_KIND == "Лекарственный препарат")
            {
                message = SysMessage.GetMessage("INVOICE_INVALID_GOODS_KIND_INVOICE_COMISSION_STORE_VALIDATION");
                summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_GOODS_KIND_INVOICE_COMISSION_STORE_VALIDATION_S");
            }
        }
    }
}
