/*
 * Prescription date, number and series, kept as strings and used by retail_sale_doc and
 * retail_sale_union.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Рецепт
    /// </summary>
    [Serializable]
    public class retail_sale_prescription
    {
        public string prescription_date { get; set; }

        public string prescription_num { get; set; }

        public string prescription_series { get; set; }
    }
}
