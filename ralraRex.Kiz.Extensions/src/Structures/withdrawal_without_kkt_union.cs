/*
 * One sale document in a withdrawal_without_kkt record, with its prescription and sold units.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Документ продажи без ККТ
    /// </summary>
    [Serializable]
    public class withdrawal_without_kkt_union
    {
        public string doc_number { get; set; }

        public string doc_date { get; set; }

        public withdrawal_without_kkt_prescription prescription { get; set; }

        /// <summary>
        /// No constructor sets details, so it starts null; each unit is written as a repeated
        /// details element.
        /// </summary>
        [XmlElement]
        public List<withdrawal_without_kkt_detail> details { get; set; }
    }
}
