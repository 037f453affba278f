using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Скидка, предоставленная на позицию чека программой дисконтирования: AMOUNT — сумма скидки
    /// на всю позицию.
    /// </summary>
    public class DISCOUNT2_MAKE_ITEM : ICloneable
    {
        public Guid ID_DISCOUNT2_MAKE_ITEM_GLOBAL { get; set; } = Guid.NewGuid();

        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_PROGRAM_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_CARD_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_CARD_TYPE_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL { get; set; }

        /// <summary>Сумма скидки на позицию.</summary>
        public decimal AMOUNT { get; set; }

        /// <summary>Вид скидки (код программы).</summary>
        public string TYPE { get; set; }

        public string DISCOUNT2_NAME { get; set; }

        /// <summary>Номер дисконтной карты.</summary>
        public string BARCODE { get; set; }

        /// <summary>Текст для кассира.</summary>
        public string INFO_CASHIER { get; set; }

        /// <summary>Текст в чек.</summary>
        public string INFO_CHEQUE { get; set; }

        /// <summary>Текст к позиции.</summary>
        public string INFO_ON_ITEM { get; set; }

        /// <summary>Не печатать текст скидки в чеке.</summary>
        public bool DISABLE_PRINT_DISCOUNT_TEXT { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
