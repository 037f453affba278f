/*
 * Serializable notification with a subject, a text date and order_details, which is not created
 * here and stays null until set.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление об отгрузке агентом
    /// </summary>
    [Serializable]
    public class agent_dispatch_notification
    {
        public string subject_id { get; set; }

        public string operation_date { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
