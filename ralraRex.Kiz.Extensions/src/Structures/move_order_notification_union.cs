/*
 * Notification position holding an sgtin string and an sscc_detail box, and a null one is omitted.
 * cost and vat_value are always written.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция уведомления об отгрузке
    /// </summary>
    [Serializable]
    public class move_order_notification_union
    {
        public string sgtin { get; set; }

        public move_order_notification_sscc_detail sscc_detail { get; set; }

        public decimal cost { get; set; }

        public decimal vat_value { get; set; }
    }
}
