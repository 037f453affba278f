using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос сведений о SGTIN
    /// </summary>
    [Serializable]
    public class mark_gtin_request
    {
        [XmlElement]
        public string[] sgtins { get; set; }
    }
}
