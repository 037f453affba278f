/*
 * Recall document root: documents with one recall child per list entry. The list starts empty so
 * entries can be added directly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Отзыв документа
    /// </summary>
    [Serializable]
    [XmlRoot("documents")]
    public class recall_header
    {
        public recall_header()
        {
            recalls = new List<recall>();
        }

        [XmlElement("recall")]
        public List<recall> recalls { get; set; }
    }
}
