/*
 * Serializable supplier details with two string fields, inn and kpp, which are not validated.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о поставщике
    /// </summary>
    [Serializable]
    public class posting_shipper_info
    {
        public string inn { get; set; }

        public string kpp { get; set; }
    }
}
