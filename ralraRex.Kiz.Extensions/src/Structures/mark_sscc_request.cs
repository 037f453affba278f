using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос сведений о коробе
    /// </summary>
    [Serializable]
    public class mark_sscc_request
    {
        [XmlElement]
        public string[] ssccs { get; set; }
    }
}
