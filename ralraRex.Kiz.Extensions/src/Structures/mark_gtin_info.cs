/*
 * Serializable SGTIN record like info_sgtin, but with batch where that one has series_number.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о SGTIN
    /// </summary>
    [Serializable]
    public class mark_gtin_info
    {
        public string sgtin { get; set; }

        public string gtin { get; set; }

        public string batch { get; set; }

        public string expiration_date { get; set; }

        public string status { get; set; }
    }
}
