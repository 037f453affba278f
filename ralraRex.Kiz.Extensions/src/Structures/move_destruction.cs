/*
 * Destruction record that move_destruction_header wraps. It holds identifying and dating strings,
 * the destroying organization and its positions. Because order_details has [XmlElement], each
 * move_destruction_detail is written as a repeated order_details element directly inside
 * move_destruction, with no wrapper element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Уничтожение
    /// </summary>
    [Serializable]
    public class move_destruction
    {
        public string subject_id { get; set; }

        public string doc_num { get; set; }

        public string doc_date { get; set; }

        public string act_number { get; set; }

        public string act_date { get; set; }

        public string operation_date { get; set; }

        public move_destruction_org destruction_org { get; set; }

        [XmlElement]
        public List<move_destruction_detail> order_details { get; set; }
    }
}
