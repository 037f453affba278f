/*
 * Serializable box response with an sscc_info part and string error_code and error_desc.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о коробе
    /// </summary>
    [Serializable]
    public class mark_sscc_response
    {
        public mark_sscc_info sscc_info { get; set; }

        public string error_code { get; set; }

        public string error_desc { get; set; }
    }
}
