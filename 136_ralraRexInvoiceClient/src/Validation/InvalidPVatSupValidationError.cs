/*
 * Error when the supplier price with VAT does not equal the net supplier price plus the VAT share
 * contained in the gross price.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidPVatSupValidationError : BaseSummaryValidationError
    {
        public InvalidPVatSupValidationError(INVOICE_ITEM item)
        {
            // Same rule as for retail prices: gross 120 at 20% needs a net of 100. A difference of
            // 0.05 or more is an error.
            if (Math.Abs((item.SUPPLIER_PRICE_VAT - item.SUPPLIER_PRICE - item.SUPPLIER_PRICE_VAT * item.SUPPLIER_VAT / (100 + item.SUPPLIER_VAT))) >= 0.05m)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_P_VAT_SUP_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_P_VAT_SUP_VALIDATION_S");
            }
        }
    }
}
