/*
 * Returns false for a line with sale VAT of exactly 18 when the date is on or after StartNewRule;
 * any earlier date passes whatever the VAT.
 */
using System;

namespace ralraRex.InvoiceOut.Helper
{
    class Vat18To20Validator
    {
        private static readonly DateTime StartNewRule = new DateTime(2019, 01, 01);

        public bool Validate(INVOICE_OUT_ITEM item, DateTime date)
        {
            if (date < StartNewRule) 
            {
                return true;
            }
            return item.VAT_SAL != 18m;
        }
    }
}
