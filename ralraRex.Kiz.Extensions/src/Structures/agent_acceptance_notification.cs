using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление о приемке от агента
    /// </summary>
    [Serializable]
    public class agent_acceptance_notification
    {
        public string subject_id { get; set; }

        public string operation_date { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
