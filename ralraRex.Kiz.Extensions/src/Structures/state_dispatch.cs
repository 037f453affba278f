/*
 * Dispatch under a benefit: receiver, document number and dates as strings, plus the unit and box
 * codes.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отгрузка по льготе
    /// </summary>
    [Serializable]
    public class state_dispatch
    {
        public state_dispatch()
        {
            // Only the holder is created here; its sgtin and sscc lists still start null.
            order_details = new sgtin_sscc_list();
        }

        public string subject_id { get; set; }

        public string receiver_id { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
