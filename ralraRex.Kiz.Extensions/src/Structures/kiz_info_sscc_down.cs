/*
 * Holds a box's contents as a flat list of nodes. The list is created empty in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Содержимое короба
    /// </summary>
    [Serializable]
    public class kiz_info_sscc_down
    {
        public kiz_info_sscc_down()
        {
            tree = new List<kiz_info_tree_node>();
        }

        /// <summary>
        /// Each node is written as a repeated "tree" element with no wrapper.
        /// </summary>
        [XmlElement]
        public List<kiz_info_tree_node> tree { get; set; }
    }
}
