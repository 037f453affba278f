using System;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    /// <summary>
    /// What the minimum quantities are calculated from: the sales of the period (by the given
    /// operation codes, CHEQUE and/or INVOICE_OUT) and the number of days the minimum must cover.
    /// </summary>
    public class AssortmentPlanQuantityMinCalculateParam
    {
        public AssortmentPlanQuantityMinCalculateParam(DateTime dateFrom, DateTime dateTo, int days, string[] codeOperations)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
            Days = days;
            CodeOperations = codeOperations;
        }

        public DateTime DateFrom { get; private set; }
        public DateTime DateTo { get; private set; }
        public int Days { get; private set; }
        public string[] CodeOperations { get; private set; }
    }
}
