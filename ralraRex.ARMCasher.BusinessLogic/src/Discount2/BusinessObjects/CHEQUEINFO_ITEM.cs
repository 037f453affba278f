using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Позиция чека для расчёта скидок: партия, количество, цена и результат расчёта.
    /// </summary>
    public class CHEQUEINFO_ITEM
    {
        public Guid ID_LOT_GLOBAL { get; set; }

        public decimal QTY { get; set; }

        public decimal PRICE { get; set; }

        /// <summary>Цена задана покупателем (не меняется скидками).</summary>
        public bool KEEP_CLIENT_PRICE { get; set; }

        /// <summary>Сумма позиции после скидок.</summary>
        public decimal SUM_WITH_DISCOUNT { get; set; }
    }
}
