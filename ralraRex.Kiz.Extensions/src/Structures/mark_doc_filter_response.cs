/*
 * Document list page. documents is written as repeated "document" elements, and total is a plain
 * int.
 */
using System;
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
        public document[] documents { get; set; }

        public int total { get; set; }
    }
}
