namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Способ получения заказа (ESHOP_ORDER.IS_HOME_DELIVERY).
    /// </summary>
    public enum OrderDeliveryType
    {
        Pickup = 0,
        HomeDelivery = 1,
    }
}
