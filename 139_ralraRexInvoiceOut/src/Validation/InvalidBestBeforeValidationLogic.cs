/*
 * Treats an item as valid when its best-before date is unset or not earlier than the invoice's
 * DOC_DATE.
 */
using System;
using ralraRex.InvoiceOut;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidBestBeforeValidationLogic
    {
        public static bool IsValid(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            return item.BEST_BEFORE == DateTime.MinValue || item.BEST_BEFORE >= obj.DOC_DATE;
        }   
    }
}
