/*
 * Serializable SGTIN record with every field, including the date and status, kept as a string.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о SGTIN
    /// </summary>
    [Serializable]
    public class info_sgtin
    {
        public string sgtin { get; set; }

        public string gtin { get; set; }

        public string series_number { get; set; }

        public string expiration_date { get; set; }

        public string status { get; set; }
    }
}
