using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Скидка, рассчитанная на партию чека: программа (карта) скидки, её вид и сумма, тексты для
    /// кассира и чека.
    /// </summary>
    public class DISCOUNT_VALUE_INFO
    {
        /// <summary>Программа или карта скидки.</summary>
        public Guid ID_DISCOUNT2_GLOBAL { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public string DISCOUNT2_NAME { get; set; }

        /// <summary>Вид скидки (код).</summary>
        public string TYPE { get; set; }

        /// <summary>Штрихкод карты.</summary>
        public string BARCODE { get; set; }

        /// <summary>Сумма скидки.</summary>
        public decimal VALUE { get; set; }

        /// <summary>Текст кассиру.</summary>
        public string INFO_CASHIER { get; set; }

        /// <summary>Текст в чек.</summary>
        public string INFO_CHEQUE { get; set; }

        /// <summary>Текст скидки печатается у позиции (не 0).</summary>
        public int INFO_ON_ITEM { get; set; }

        /// <summary>Не печатать текст скидки.</summary>
        public bool DISABLE_PRINT_DISCOUNT_TEXT { get; set; }
    }
}
