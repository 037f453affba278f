/*
 * Error when the retail price with VAT does not equal the net retail price plus the VAT share
 * contained in the gross price.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidPVatSalValidationError : BaseSummaryValidationError
    {
        public InvalidPVatSalValidationError(INVOICE_ITEM item)
        {
            // VAT share = gross·rate/(100+rate): gross 120 at 20% gives 20, so net 100 differs by
            // 0. Net 99.94 differs by 0.06 and fails; a difference of exactly 0.05 also fails.
            if (Math.Abs((item.RETAIL_PRICE_VAT - item.RETAIL_PRICE - item.RETAIL_PRICE_VAT * item.RETAIL_VAT / (100 + item.RETAIL_VAT))) >= 0.05m)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_P_VAT_SAL_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_P_VAT_SAL_VALIDATION_S");
            }
        }
    }
}
