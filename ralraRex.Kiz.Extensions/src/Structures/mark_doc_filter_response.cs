using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Список документов
    /// </summary>
    [Serializable]
    public class mark_doc_filter_response
    {
        [XmlElement]
        public List<document> documents { get; set; }

        public int total { get; set; }
    }
}
