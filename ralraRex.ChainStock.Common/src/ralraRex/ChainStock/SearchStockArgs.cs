namespace ralraRex.ChainStock
{
    /// <summary>
    /// Параметры поиска товара в сети аптек.
    /// </summary>
    public class SearchStockArgs
    {
        /// <summary>
        /// Строка поиска: часть наименования товара или его штрихкод.
        /// </summary>
        public string SearchText { get; set; }
    }
}
