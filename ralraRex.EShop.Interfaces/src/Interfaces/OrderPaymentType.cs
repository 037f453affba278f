namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Способ оплаты заказа: код ESHOP_ORDER.PAYMENT_TYPE (byte), переносится между заказом сайта и
    /// заказом в базе без разбора; отдельные значения ни одна часть не называет.
    /// </summary>
    public enum OrderPaymentType : byte
    {
    }
}
