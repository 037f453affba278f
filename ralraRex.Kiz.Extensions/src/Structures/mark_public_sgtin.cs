/*
 * Serializable public SGTIN record. Dates, names and codes are plain strings, while emission_type,
 * withdrawal_type and via_device are ints. An int field absent from the XML reads as zero rather
 * than as unset.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Публичные сведения о SGTIN
    /// </summary>
    [Serializable]
    public class mark_public_sgtin
    {
        public string sgtin { get; set; }

        public string batch { get; set; }

        public string expiration_date { get; set; }

        public string prod_name { get; set; }

        public string sell_name { get; set; }

        public string prod_d_name { get; set; }

        public string prod_form_name { get; set; }

        public string reg_date { get; set; }

        public string reg_number { get; set; }

        public string drug_code { get; set; }

        public string reg_holder { get; set; }

        public string status { get; set; }

        /// <summary>
        /// Plain int code, serialized as its number.
        /// </summary>
        public int emission_type { get; set; }

        public string branch_id { get; set; }

        public string sscc { get; set; }

        public int withdrawal_type { get; set; }

        /// <summary>
        /// Plain int, not a bool, so any number it carries is kept.
        /// </summary>
        public int via_device { get; set; }
    }
}
