namespace ralraRex.Client.Core.MetaComponents
{
    /// <summary>
    /// Типы совпадений
    /// </summary>
    public enum EStockFilterMFSItems
    {
        /// <summary>
        /// Пустой
        /// </summary>
        Empty = 0,
        /// <summary>
        /// Наименовние
        /// </summary>
        GoodsName = 1,
        /// <summary>
        /// Код
        /// </summary>
        GoodsCode = 2,
        /// <summary>
        /// Штрих-код внутренний
        /// </summary>
        InnerBarcode = 3,
        /// <summary>
        /// Штрих-код внешний
        /// </summary>
        OuterBarcode = 4,
        /// <summary>
        /// Цена последнего прихода
        /// </summary>
        Price = 5,
        /// <summary>
        /// Серия
        /// </summary>
        Series = 6
    }
}
