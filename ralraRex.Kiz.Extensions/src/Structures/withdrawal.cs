/*
 * Withdrawal from circulation: document number and dates, a numeric withdrawal type, and the unit
 * and box codes.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Вывод из оборота
    /// </summary>
    [Serializable]
    public class withdrawal
    {
        public withdrawal()
        {
            order_details = new sgtin_sscc_list();
        }

        public string subject_id { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        /// <summary>
        /// This has no Specified partner, so withdrawal_type is always written, as 0 if it was
        /// never set.
        /// </summary>
        public int withdrawal_type { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
