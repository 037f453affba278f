using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Фильтр публичных сведений о SGTIN
    /// </summary>
    [Serializable]
    public class mark_public_sgtin_filter
    {
        [XmlElement]
        public string[] sgtins { get; set; }
    }
}
