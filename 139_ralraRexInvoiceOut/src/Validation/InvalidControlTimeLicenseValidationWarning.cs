/*
 * When the INCLUDE_CONTROL_TIME_LICENSE option is exactly Да, warns that the pharmacy license ends
 * on or before the invoice date; the medical license date is used when the pharmacy one is unset.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.InvoiceOut;
using System;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidControlTimeLicenseValidationWarning : BaseValidationWarning
    {
        public InvalidControlTimeLicenseValidationWarning(INVOICE_OUT invoice_out)
        {
            var newOption = CommonEx.SysOption.GetValue("INCLUDE_CONTROL_TIME_LICENSE");

            if (newOption != "Да") return;

            var curDate = invoice_out.FARM_DATE != DateTime.MinValue ? invoice_out.FARM_DATE : invoice_out.MED_DATE;

            // The comparison is inclusive, so an end date equal to the invoice day warns. With
            // both dates unset, MinValue is compared and also warns.
            if (curDate <= invoice_out.DATE.Date)
            {
                _message = "Лицензия на фарм(мед)деятельность заканчивается ранее даты РН";
            }
        }
    }
}
