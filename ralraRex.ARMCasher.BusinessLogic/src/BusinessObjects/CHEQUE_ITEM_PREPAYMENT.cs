using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Зачёт предоплаты: позиция чека предоплаты (источник), позиция чека, в котором предоплата
    /// зачтена (назначение), и зачтённая сумма.
    /// </summary>
    public class CHEQUE_ITEM_PREPAYMENT
    {
        public Guid PrepaymentItemSource { get; set; }

        public Guid PrepaymentItemDestination { get; set; }

        public decimal Summ { get; set; }
    }
}
