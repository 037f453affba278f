/*
 * Mutable order line: the price-list goods item id, an integer quantity, a decimal price, and
 * status and type enums.
 */
using System;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Строка заказа интернет-магазина.
    /// </summary>
    public interface IOrderItem
    {
        Guid IdPriceListGoodsItem { get; set; }
        int Quantity { get; set; }
        decimal Price { get; set; }
        OrderItemStatus Status { get; set; }
        OrderItemType Type { get; set; }
    }
}
