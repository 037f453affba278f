namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Вид товара позиции для учёта доходности (хранится числом в PROFIT_CHEQUE_ITEM.GOODS_TYPE).
    /// </summary>
    public enum EGoodsType
    {
        /// <summary>Вид не определён (нет данных о доходности).</summary>
        Undefined = -1,

        /// <summary>Обычный товар.</summary>
        NotSet = 0,

        /// <summary>Пакет.</summary>
        Bag = 1,

        /// <summary>Товар по акции (отпущен по промо-условиям).</summary>
        Promotional = 2,

        /// <summary>Товар отпущен бесплатно (подарок по акции).</summary>
        Free = 3
    }
}
