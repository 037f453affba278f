/*
 * Flags an invoice item whose best-before date is unset, shown as DateTime.MinValue; only then are
 * both messages set.
 */
using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InvoiceOut.Validation
{
    class EmptyBestBeforeValidationError : BaseSummaryValidationError
    {
        public EmptyBestBeforeValidationError(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            if (item.BEST_BEFORE == DateTime.MinValue)
            {
                _message = "У товара не заполнен срок годности";
                _summaryMessage = "У некоторых товаров не заполнен срок годности";
            }
        }
    }
}
