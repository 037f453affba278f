/*
 * XML shape of one box in a receive position: the box code and the detail entries that belong to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Короб приемки
    /// </summary>
    [Serializable]
    public class receive_order_sscc_detail
    {
        public receive_order_sscc_detail()
        {
            detail = new List<receive_order_detail>();
        }

        public string sscc { get; set; }

        /// <summary>
        /// Plain XmlElement writes each entry as a repeated detail element directly inside the box,
        /// with no wrapper element.
        /// </summary>
        [XmlElement]
        public List<receive_order_detail> detail { get; set; }
    }
}
