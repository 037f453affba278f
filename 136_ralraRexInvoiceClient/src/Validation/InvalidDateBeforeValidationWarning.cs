/*
 * Warns when less than 10% of an item's shelf life remains today, with shelf life counted in whole
 * days from production to best-before.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidDateBeforeValidationWarning : BaseValidationWarning
    {
        public InvalidDateBeforeValidationWarning(INVOICE_ITEM item)
        {
            decimal totalDays = (item.BEST_BEFORE - item.DATE_PRODUCTION).Days;

            // Unset dates or a zero-day span stop here, which also prevents division by zero
            // below.
            if (item.BEST_BEFORE == DateTime.MinValue || item.DATE_PRODUCTION == DateTime.MinValue || totalDays == 0)
            {
                return;
            }

            // A 200-day shelf life produced 185 days ago gives 100 - 0.5 × 185 = 7.5, which is
            // shown rounded as 8.
            var percents = 100 - (100 / totalDays) * (decimal)(DateTime.Now - item.DATE_PRODUCTION).Days;

            if (percents < 0)
            {
                percents = 0;
            }

            if (percents < 10)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_DATE_BEFORE_VALIDATION", decimal.Round(percents, 0));
            }
        }
    }
}
