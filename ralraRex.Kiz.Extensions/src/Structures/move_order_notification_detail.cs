/*
 * Product series in a notification box. cost and vat_value keep their own names in XML and, being
 * decimals, are always written, as 0 when unset.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Серия товара в коробе уведомления
    /// </summary>
    [Serializable]
    public class move_order_notification_detail
    {
        public string gtin { get; set; }

        public string series_number { get; set; }

        public decimal cost { get; set; }

        public decimal vat_value { get; set; }
    }
}
