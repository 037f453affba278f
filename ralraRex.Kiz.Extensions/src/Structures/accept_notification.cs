/*
 * Serializable accept notification. Unlike accept, operation_date is a DateTime and order_details
 * is not created, so it stays null until set.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление о подтверждении
    /// </summary>
    [Serializable]
    public class accept_notification
    {
        public string subject_id { get; set; }

        public string counterparty_id { get; set; }

        public DateTime operation_date { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
