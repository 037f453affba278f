/*
 * Serializable response with an sgtin_info part and string error_code and error_desc.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о SGTIN
    /// </summary>
    [Serializable]
    public class mark_gtin_response
    {
        public mark_gtin_info sgtin_info { get; set; }

        public string error_code { get; set; }

        public string error_desc { get; set; }
    }
}
