namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Признак предмета расчёта позиции (тег 1212 ФФД).
    /// </summary>
    public enum KKM_ChequeItemType
    {
        /// <summary>Товар.</summary>
        ChequeItemGoods = 1,

        /// <summary>Подакцизный товар.</summary>
        ChequeItemExciseGoods = 2,

        /// <summary>Товар, оплаченный авансом.</summary>
        ChequeItemGoodsBeenSold = 3,

        /// <summary>Услуга.</summary>
        ChequeItemService = 4
    }
}
