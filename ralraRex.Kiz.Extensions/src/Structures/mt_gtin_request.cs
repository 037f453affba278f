/*
 * Product lookup request. gtins is an array that [XmlElement] writes as one repeated gtins element
 * per code, alongside an include_subaccount flag.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос сведений о товаре
    /// </summary>
    [Serializable]
    public class mt_gtin_request
    {
        [XmlElement]
        public string[] gtins { get; set; }

        public bool include_subaccount { get; set; }
    }
}
