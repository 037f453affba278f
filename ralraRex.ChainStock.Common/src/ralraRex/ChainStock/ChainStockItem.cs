namespace ralraRex.ChainStock
{
    /// <summary>
    /// Остаток товара в одной аптеке сети (строка таблицы CHAIN_STOCK).
    /// </summary>
    public class ChainStockItem
    {
        public string CONTRACTOR_NAME { get; set; }
        public string CONTRACTOR_ADDRESS { get; set; }
        public string CONTRACTOR_PHONE { get; set; }
        public string GOODS_NAME { get; set; }
        public string PRODUCER_NAME { get; set; }
        public decimal QUANTITY { get; set; }
        public decimal PRICE { get; set; }
    }
}
