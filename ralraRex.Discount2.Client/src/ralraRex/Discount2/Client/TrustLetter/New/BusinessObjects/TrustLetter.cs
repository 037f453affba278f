using System;

namespace ralraRex.Discount2.Client.TrustLetter.New.BusinessObjects
{
    /// <summary>
    /// Доверительное письмо организации, по которому оплачен чек: часть суммы чека (процент или
    /// фиксированная сумма) уходит в кредит (отсрочку платежа).
    /// </summary>
    public class TrustLetter
    {
        public Guid ID_TRUST_LETTER_GLOBAL { get; set; }

        public Guid ID_CHEQUE_GLOBAL { get; set; }

        /// <summary>
        /// Процент суммы чека, оплачиваемый в кредит; 0 - в кредит идёт SumPayCredit.
        /// </summary>
        public decimal PercentPayCredit { get; set; }

        /// <summary>
        /// Сумма, оплачиваемая в кредит, когда процент не задан.
        /// </summary>
        public decimal SumPayCredit { get; set; }
    }
}
