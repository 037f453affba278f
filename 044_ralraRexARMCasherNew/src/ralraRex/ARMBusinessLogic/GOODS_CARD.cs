namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Товар, заносимый кассиром из окна подбора: в неудовлетворённый спрос (FrmGoodsCard) или для
    /// нового штрихкода (FrmAddGoodsBarcode). ID_GOODS 0 — товара нет в справочнике.
    /// </summary>
    public class GOODS_CARD
    {
        public long ID_GOODS { get; set; }

        public string GOODS_NAME { get; set; }

        public string PRODUCER_NAME { get; set; }

        /// <summary>Сколько упаковок спрашивал покупатель.</summary>
        public decimal QUANTITY { get; set; } = 1;

        public string COMMENT { get; set; }
    }
}
