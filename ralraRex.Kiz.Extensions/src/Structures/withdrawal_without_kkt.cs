/*
 * A withdrawal_without_kkt record: subject, operation date and sale entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Вывод из оборота без ККТ
    /// </summary>
    [Serializable]
    public class withdrawal_without_kkt
    {
        public withdrawal_without_kkt()
        {
            sales = new List<withdrawal_without_kkt_union>();
        }

        public string subject_id { get; set; }

        public string operation_date { get; set; }

        /// <summary>
        /// Sales go inside a sales wrapper, one union element each, the same layout that
        /// retail_sale uses.
        /// </summary>
        [XmlArray("sales"), XmlArrayItem("union")]
        public List<withdrawal_without_kkt_union> sales { get; set; }
    }
}
