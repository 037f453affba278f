/*
 * Serializable destruction entry. Only order_details is created by the constructor;
 * destruction_org stays null until set. All dates and the method are plain strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Передача на уничтожение
    /// </summary>
    [Serializable]
    public class destruction
    {
        public destruction()
        {
            order_details = new sgtin_sscc_list();
        }

        public string subject_id { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string operation_date { get; set; }

        public string destruction_method { get; set; }

        public destruction_org destruction_org { get; set; }

        public sgtin_sscc_list order_details { get; set; }
    }
}
