/*
 * Box in a benefit move. Unlike the other box types its list property is named details, but
 * [XmlElement("detail")] keeps each repeated line's element name as detail. The constructor
 * creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Короб перемещения по льготе
    /// </summary>
    [Serializable]
    public class move_state_dispatch_sscc_detail
    {
        public move_state_dispatch_sscc_detail()
        {
            details = new List<move_state_dispatch_detail>();
        }

        public string sscc { get; set; }

        [XmlElement("detail")]
        public List<move_state_dispatch_detail> details { get; set; }
    }
}
