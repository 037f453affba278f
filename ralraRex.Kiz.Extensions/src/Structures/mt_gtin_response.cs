/*
 * Product lookup reply: a results array of mt_gtin_info items, repeated with no wrapper in XML,
 * plus an int total.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о товаре
    /// </summary>
    [Serializable]
    public class mt_gtin_response
    {
        [XmlElement]
        public mt_gtin_info[] results { get; set; }

        public int total { get; set; }
    }
}
