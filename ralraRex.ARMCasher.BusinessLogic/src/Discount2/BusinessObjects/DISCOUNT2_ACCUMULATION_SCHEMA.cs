using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Ступень накопительной схемы дисконтной карты: накопленная сумма от ACCUMULATION_SUM_FROM до
    /// ACCUMULATION_SUM_TO (0 — последняя ступень) даёт скидку PERCENT.
    /// </summary>
    public class DISCOUNT2_ACCUMULATION_SCHEMA
    {
        public Guid ID_DISCOUNT2_CARD_TYPE_GLOBAL { get; set; }

        public decimal ACCUMULATION_SUM_FROM { get; set; }

        public decimal ACCUMULATION_SUM_TO { get; set; }

        public decimal PERCENT { get; set; }
    }
}
