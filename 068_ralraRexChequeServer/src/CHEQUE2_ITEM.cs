using System;
using ralraRex.MetaData.Core;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Строка кассового чека в базе (таблица CHEQUE_ITEM): партия (или услуга) ID_LOT_GLOBAL,
    /// товар, склад, количество, цена и суммы.
    /// </summary>
    [Serializable]
    public class CHEQUE2_ITEM
    {
        [TableKeyField]
        public long ID_CHEQUE_ITEM { get; set; }

        [TableField]
        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        [TableField]
        public Guid ID_CHEQUE_GLOBAL { get; set; }

        /// <summary>Партия или услуга строки.</summary>
        [TableField]
        public Guid ID_LOT_GLOBAL { get; set; }

        [TableField]
        public long ID_GOODS { get; set; }

        [TableField]
        public long ID_SCALING_RATIO { get; set; }

        [TableField]
        public long ID_STORE { get; set; }

        [TableField]
        public decimal QUANTITY { get; set; }

        [TableField]
        public decimal PRICE { get; set; }

        [TableField]
        public decimal SUMM { get; set; }

        [TableField]
        public decimal SUMM_DISCOUNT { get; set; }

        /// <summary>Поправка суммы строки.</summary>
        [TableField]
        public decimal CORRECTION_SUM { get; set; }

        /// <summary>Цена задана кассой (не пересчитывается по партии).</summary>
        [TableField]
        public bool KEEP_CLIENT_PRICE { get; set; }
    }
}
