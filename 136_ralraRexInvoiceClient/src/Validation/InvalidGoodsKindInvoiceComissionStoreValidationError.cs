using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    /// <summary>
    /// Представляет ошибку недопустимого типа товара при продаже от комиссии.
    /// </summary>
    class InvalidGoodsKindInvoiceComissionStoreValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Both message fields are filled by the validator, so the error text always matches the
        /// validator's wording.
        /// </summary>
        public InvalidGoodsKindInvoiceComissionStoreValidationError(INVOICE invoice, INVOICE_ITEM invoiceItem)
        {
            InvalidGoodsKindInvoiceComissionStoreValidator.GetMessage(invoice, invoiceItem, out _message, out _summaryMessage);
        }
    }
}
