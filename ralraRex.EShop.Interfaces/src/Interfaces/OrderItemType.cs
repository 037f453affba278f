namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Вид строки заказа (ESHOP_ORDER_ITEM.TYPE, byte); 0 — вид ещё не определён.
    /// Good, Goods и IM — одна и та же товарная строка под именами, которыми её зовут части.
    /// </summary>
    public enum OrderItemType : byte
    {
        Good = 1,
        Goods = Good,
        IM = Good,
        Delivery = 2,
        Service = 3,
    }
}
