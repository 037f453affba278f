namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Откуда берутся партии заказа: из прайса или по товару.
    /// </summary>
    public enum ChoiceLot
    {
        GOODS,
        PRICE
    }
}
