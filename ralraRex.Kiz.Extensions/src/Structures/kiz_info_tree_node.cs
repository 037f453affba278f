/*
 * One node of a flat list, tied to others through parent_sscc, with an optional sgtin part.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Узел содержимого короба
    /// </summary>
    [Serializable]
    public class kiz_info_tree_node
    {
        public string sscc { get; set; }

        public string parent_sscc { get; set; }

        public kiz_info_sgtin sgtin { get; set; }
    }
}
