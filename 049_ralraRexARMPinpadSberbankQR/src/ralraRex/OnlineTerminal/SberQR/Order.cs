/*
 * Holds the fields of one order. Items starts as an empty list, so lines can be added without a
 * null check. OrderSum is an int, so amounts are whole units with no fraction.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.OnlineTerminal.SberQR
{
    /// <summary>
    /// Заказ на оплату по QR-коду; суммы в копейках.
    /// </summary>
    public class Order
    {
        public Order()
        {
            Items = new List<OrderItem>();
        }

        public string MemberId { get; set; }
        public string QRId { get; set; }
        public int OrderSum { get; set; }
        public string OrderNumber { get; set; }
        public DateTime OrderDateTimeUtc { get; set; }
        public List<OrderItem> Items { get; set; }
    }
}
