/*
 * Serializable accept entry with the two party ids and a text operation date. The constructor
 * creates order_details empty, so a new entry can be filled without creating it first.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Подтверждение приемки/отгрузки
    /// </summary>
    [Serializable]
    public class accept
    {
        public accept()
        {
            order_details = new sgtin_sscc_list();
        }

        public string subject_id { get; set; }

        public string counterparty_id { get; set; }

        public string operation_date { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
