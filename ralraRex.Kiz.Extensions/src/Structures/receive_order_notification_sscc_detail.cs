using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Короб уведомления о приемке
    /// </summary>
    [Serializable]
    public class receive_order_notification_sscc_detail
    {
        public string sscc { get; set; }
    }
}
