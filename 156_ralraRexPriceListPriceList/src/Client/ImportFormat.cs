namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Формат импорта заказов; хранится в настройке импорта по коду (имени значения).
    /// </summary>
    public enum ImportFormat
    {
        EPRIKA,
        LGOTA,
        FarmMarket
    }
}
