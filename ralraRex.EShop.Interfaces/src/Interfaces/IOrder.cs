using System;
using System.Collections.Generic;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Заказ интернет-магазина: общий вид заказа из базы (ESHOP_ORDER) и заказа из обмена с сайтом.
    /// </summary>
    public interface IOrder
    {
        string Id { get; set; }
        decimal Sum { get; set; }
        string Comment { get; set; }
        OrderStatus Status { get; set; }
        OrderPaymentType PaymentType { get; set; }
        OrderDeliveryType DeliveryType { get; set; }
        Guid IdIncomingData { get; set; }
        DateTime? DeliveryDateFrom { get; set; }
        DateTime? DeliveryDateTo { get; set; }
        Guid? IdEshopRegion { get; set; }
        Guid IdDeliveryPoint { get; set; }
        string ManagerName { get; set; }
        List<IPerson> Persons { get; set; }
        List<IOrderItem> Items { get; set; }
    }
}
