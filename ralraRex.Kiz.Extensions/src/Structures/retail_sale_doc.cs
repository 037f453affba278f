/*
 * Sale document reference: date and number as strings, plus an optional prescription that is left
 * out of the XML when null.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Документ продажи
    /// </summary>
    [Serializable]
    public class retail_sale_doc
    {
        public string doc_date { get; set; }

        public string doc_number { get; set; }

        public retail_sale_prescription prescription { get; set; }
    }
}
