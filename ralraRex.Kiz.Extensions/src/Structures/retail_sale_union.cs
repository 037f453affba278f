/*
 * One sale entry that links a sold unit to its sale document and prescription. Parts that are null
 * are not written.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Документ продажи
    /// </summary>
    [Serializable]
    public class retail_sale_union
    {
        public retail_sale_detail detail { get; set; }

        public retail_sale_doc sale_docs { get; set; }

        public retail_sale_prescription prescription { get; set; }
    }
}
