namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Статус строки заказа (ESHOP_ORDER_ITEM.STATUS). 1 — строка создана (EShopOrderItemStatus.Created);
    /// -1 и 30 — конечные статусы, которые пересчёт резерва пропускает.
    /// </summary>
    public enum OrderItemStatus
    {
        Unpublished = -1,
        Enabled = 1,
        NEED_UPDATE = 5,
        READY = 10,
        ELECTRONIC_DOCUMENT_IS_PROCESSED = 20,
        Issued = 25,
        Delivered = 30,
    }
}
