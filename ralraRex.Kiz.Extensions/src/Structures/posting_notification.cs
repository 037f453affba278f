/*
 * Posting notice whose operation_date is a DateTime, unlike the string dates elsewhere. Its
 * order_details starts null, since no constructor creates it.
 */
using System;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уведомление об оприходовании
    /// </summary>
    [Serializable]
    public class posting_notification
    {
        public string subject_id { get; set; }

        public DateTime operation_date { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
