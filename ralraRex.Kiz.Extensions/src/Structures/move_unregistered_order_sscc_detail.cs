/*
 * Box shipped to an unregistered participant: an sscc plus detail lines serialized as repeated
 * detail elements inside the box. The constructor creates the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Короб отгрузки незарегистрированному участнику
    /// </summary>
    [Serializable]
    public class move_unregistered_order_sscc_detail
    {
        public move_unregistered_order_sscc_detail()
        {
            detail = new List<move_unregistered_order_detail>();
        }

        public string sscc { get; set; }

        [XmlElement]
        public List<move_unregistered_order_detail> detail { get; set; }
    }
}
