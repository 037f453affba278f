/*
 * Warns about a drug item when the invoice has a date and any of its license, medical or pharmacy
 * dates is set but earlier than that date.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.InvoiceOut;
using System;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidControlTimeLicenseItemValidationWarning : BaseValidationWarning
    {
        public InvalidControlTimeLicenseItemValidationWarning(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
        {
            if (item.IN_DRUG)
            {
                var curDate = obj.DATE;
                // An unset invoice date skips the check entirely.
                if (curDate.Date > DateTime.MinValue)
                {
                    // && binds tighter than ||, so each date is tested as a pair: it must be set
                    // (above MinValue) and before the document's day. A date equal to that day
                    // passes.
                    if (obj.LIC_DATE_2 > DateTime.MinValue && obj.LIC_DATE_2 < obj.DATE.Date ||
                        obj.LIC_DATE_3 > DateTime.MinValue && obj.LIC_DATE_3 < obj.DATE.Date ||
                        obj.MED_DATE > DateTime.MinValue && obj.MED_DATE < obj.DATE.Date ||
                        obj.FARM_DATE > DateTime.MinValue && obj.FARM_DATE < obj.DATE.Date)
                        {
                            _message = "Товар не прошел проверку по лицензиям договоров";
                        }
                }
            }
        }
    }
}
