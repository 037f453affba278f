namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Цена продажи по заказу: по прайсу, поставщика или розничная.
    /// </summary>
    public enum PriceSale
    {
        PRICE,
        SUPPLIER,
        RETAIL
    }
}
