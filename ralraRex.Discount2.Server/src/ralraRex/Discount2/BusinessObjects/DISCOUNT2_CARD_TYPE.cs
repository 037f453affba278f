using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Тип дисконтной карты.
    /// </summary>
    public class DISCOUNT2_CARD_TYPE
    {
        public Guid ID_DISCOUNT2_CARD_TYPE_GLOBAL { get; set; }

        public string NAME { get; set; }

        /// <summary>Маска штрихкода карт этого типа.</summary>
        public string BARCODE_MASK { get; set; }

        /// <summary>Накопительная карта.</summary>
        public bool ACCUMULATE { get; set; }

        /// <summary>Бонусная карта.</summary>
        public bool IS_BONUS { get; set; }

        /// <summary>Процент начисления бонусов.</summary>
        public decimal BONUS_PERCENT { get; set; }

        /// <summary>Бонусы, начисляемые при выдаче карты.</summary>
        public decimal ISSUE_SUM { get; set; }
    }
}
